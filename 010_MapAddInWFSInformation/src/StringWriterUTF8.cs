/*
 * A StringWriter whose Encoding property returns the encoding passed to its constructor instead of
 * the default UTF-16. An XmlTextWriter over it then names that encoding in the XML declaration.
 */
using System.Text;
using System.IO;

namespace Map.AddIn.WFSInformation
{
    class StringWriterUTF8 : System.IO.StringWriter 
    {
        private Encoding encoding;

        public StringWriterUTF8(Encoding encoding)
            : base()
        {
            this.encoding = encoding;
        }

        public StringWriterUTF8(StringBuilder builder, Encoding encoding)
            : base(builder)
        {
            this.encoding = encoding;
        }

        public override Encoding Encoding
        {
            get
            {
                return encoding;
            }
        }
    }
}
