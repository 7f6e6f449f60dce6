namespace DataModel
{
    /// <summary>
    /// One screen text: its key and value in the language named by Code.
    /// </summary>
    public class Language
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
