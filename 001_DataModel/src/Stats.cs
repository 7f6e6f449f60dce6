namespace DataModel
{
    /// <summary>
    /// A named counter, such as the bytes received by a network adapter.
    /// </summary>
    public class Stats
    {
        public int Id { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
