/*
 * Builds one shared set of pick lists for the style editor. The first read of Instance runs the
 * constructor, which asks the host, through AddIn.Host.GetResourceList, for each named kind of
 * resource and copies the replies into lists. Later reads return those same lists, so the host is
 * asked only once. Only FillModes is fixed in code.
 */
using System.Collections.Generic;
using System.Linq;

namespace Map.AddIn.Arealer.Models
{
    /// <summary>
    /// The choices the style editor offers, read once from what the host offers. Fill modes are
    /// the add-in's own codes (0 normal, 1 invisible, 2 pattern; see StyleViewModel.Flood).
    /// </summary>
    public class LookUp
    {
        private static LookUp instance;

        public static LookUp Instance
        {
            // The constructor queries the host, so the first read must come after AddIn.Host is
            // available.
            get { return instance ?? (instance = new LookUp()); }
        }

        private LookUp()
        {
            FillModes = new List<DataModel> { new DataModel(0, "Normal"), new DataModel(1, "Usynlig"), new DataModel(2, "Mønster") };
            LineStyles = Names("LineStyles");
            LineWeights = Names("LineWeights");
            // "<None>" is put at index 0, ahead of the host's styles, so the host's style i ends
            // up at index i + 1.
            TextStyles = new[] { "<None>" }.Concat(Names("TextStyles")).ToList();
            Fonts = Names("Fonts");
            // Each item's Name must parse as an int or int.Parse throws FormatException; an item
            // named "3" gives the value 3, with Content as its label.
            Justifications = Resources("Justifications").Select(r => new DataModel(int.Parse(r.Name), r.Content)).ToList();
        }

        public List<DataModel> FillModes { get; }
        public List<string> LineStyles { get; }
        public List<string> LineWeights { get; }
        public List<string> TextStyles { get; }
        public List<string> Fonts { get; }
        public List<DataModel> Justifications { get; }

        private static List<string> Names(string resource)
        {
            return Resources(resource).Select(r => r.Content).ToList();
        }

        private static IList<IDataItem> Resources(string resource)
        {
            return AddIn.Host.GetResourceList(new ResourceType(resource));
        }

        /// <summary>
        /// Names the kind of resource asked of the host.
        /// </summary>
        private class ResourceType : IDataItem
        {
            public ResourceType(string name)
            {
                Name = name;
            }

            public string Name { get; set; }
            public string Content { get; set; } = "";
            public DataItemType DataType { get; set; } = DataItemType.Resource;
            public IList<IDataItem> Data { get; set; } = new List<IDataItem>();
            public bool ReadOnly { get; set; } = true;
            public bool Visible { get; set; } = true;
        }
    }
}
