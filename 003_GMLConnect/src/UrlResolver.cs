/*
 * Redirects every schema reference met while compiling to a file in a local cache, whose root
 * comes from the ADDINDK_WFS_SCHEMACACHE configuration variable, and downloads files that are
 * missing. Each resolved path is recorded in schemas against the web address it came from. A later
 * relative reference is resolved against that recorded address, so a file's own reference must be
 * resolved before the references inside it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;
using Bentley.Interop.MicroStationDGN;

// ReSharper disable All
#pragma warning disable 219
#pragma warning disable 168

namespace GML.Connect
{
    public class UrlResolver : XmlUrlResolver
    {
        private readonly Application app;
        /// <summary>
        /// Maps a local cache path to its web address; the first address recorded for a path is
        /// kept.
        /// </summary>
        private readonly Dictionary<string, string> schemas = new Dictionary<string, string>();
        private string cachePath = "";

        public UrlResolver(Application app)
        {
            this.app = app;
            // cachePath is joined directly to the host name, so the configured value needs a
            // trailing separator.
            cachePath = app.ActiveWorkspace.ConfigurationVariableValue("ADDINDK_WFS_SCHEMACACHE", true);
        }


        public override Uri ResolveUri(Uri baseUri, string relativeUri)
        {
            var index = relativeUri.LastIndexOf('/');
            var absolutePath = "";
            var absoluteUri = "";
            var directory = "";
            // A bare file name, or one starting with '.', is relative to the schema being read.
            // For example, "basicTypes.xsd" met inside the cached gml.xsd gives a local path in
            // the same folder and an address beside the one recorded for gml.xsd.
            if (index == -1 || relativeUri.StartsWith("."))
            {
                var name = relativeUri;
                var relative = "";
                var dir = "";
                if (index != -1 && relativeUri.Length > index)
                {
                    name = relativeUri.Substring(index + 1, relativeUri.Length - index - 1);
                }
                if (baseUri.IsAbsoluteUri)
                {
                    dir = Path.GetDirectoryName(baseUri.AbsolutePath);
                }
                if (relativeUri.StartsWith("."))
                {
                    relative = relativeUri.Substring(0, index);
                }
                dir = Path.GetFullPath(dir + "\\" + relative).TrimEnd('\\');

                absolutePath = Path.GetFullPath(dir + "\\" + name);
                var cacheRoot = Path.GetFullPath(cachePath + ".").TrimEnd('\\') + "\\";
                // Relative parts such as ".." could climb above the cache root, so such references
                // are refused.
                if (!absolutePath.StartsWith(cacheRoot, StringComparison.OrdinalIgnoreCase))
                {
                    throw new ArgumentException("Schema reference resolves outside the schema cache.", "relativeUri");
                }
                // Throws KeyNotFoundException if the base file was never resolved through this
                // instance.
                var baseValue = schemas[Path.GetFullPath(baseUri.AbsolutePath)];
                absoluteUri = baseValue.Substring(0, baseValue.LastIndexOf('/')) + "/" + relativeUri;
                directory = dir;
            }
            else
            {
                var uri = new Uri(relativeUri);
                absolutePath = Path.GetFullPath(cachePath + uri.Host + "\\" + uri.LocalPath);
                absoluteUri = relativeUri;
                directory = Path.GetDirectoryName(absolutePath);
            }
            // After a failed download the same path is retried from schemas.opengis.net. A second
            // failure only posts a warning, so the local path is returned whether or not the file
            // exists.
            if (!File.Exists(absolutePath))
            {
                var webClient = new WebClient();
                Directory.CreateDirectory(directory);
                try
                {
                    webClient.DownloadFile(absoluteUri, absolutePath);
                }
                catch
                {
                    var uri = new Uri(absoluteUri);
                    uri = new Uri("http://schemas.opengis.net" + uri.LocalPath);
                    absolutePath = Path.GetFullPath(cachePath + uri.Host + "\\" + uri.LocalPath);
                    absoluteUri = uri.AbsoluteUri;
                    if (!File.Exists(absolutePath))
                    {
                        directory = Path.GetDirectoryName(absolutePath);
                        Directory.CreateDirectory(directory);
                        try
                        {
                            webClient.DownloadFile(absoluteUri, absolutePath);
                        }
                        catch (Exception ex)
                        {
                            app.MessageCenter.AddMessage(ex.Message, ex.StackTrace, MsdMessageCenterPriority.Warning,
                                false);
                        }
                    }
                }
            }
            if (!schemas.ContainsKey(absolutePath))
            {
                schemas.Add(absolutePath, absoluteUri);
            }
            relativeUri = absolutePath;
            return base.ResolveUri(baseUri, relativeUri);
        }
    }
}
