namespace Map.Host.Connect.Common
{
    /// <summary>
    /// A named scale, read from the host's custom scale definitions.
    /// </summary>
    public class Scale : IScale
    {
        public string Name { get; set; }
        public double Value { get; set; }
    }
}
