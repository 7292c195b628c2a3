/*
 * A StringWriter whose Encoding reports the encoding given at construction instead of UTF-16, so
 * an XmlWriter writing over it declares that encoding.
 */
using System.IO;
using System.Text;

// ReSharper disable once CheckNamespace
namespace GML.Connect
{
    public class StringWriterUTF8 : StringWriter
    {
        private readonly Encoding encoding;

        public StringWriterUTF8(Encoding encoding)
        {
            this.encoding = encoding;
        }


        public StringWriterUTF8(StringBuilder builder, Encoding encoding) : base(builder)
        {
            this.encoding = encoding;
        }

        public override Encoding Encoding => encoding;
    }
}
