namespace Map.AddIn.Arealer.Models
{
    /// <summary>
    /// A value and the name the style editor shows for it.
    /// </summary>
    public class DataModel
    {
        public DataModel(int value, string name)
        {
            Value = value;
            Name = name;
        }

        public int Value { get; }
        public string Name { get; }
    }
}
