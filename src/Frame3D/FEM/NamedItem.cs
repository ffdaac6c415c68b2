namespace NamedItems
{
    /// <summary>
    /// An item identified by its name
    /// </summary>
    internal class NamedItem
    {
        public string Name;

        public NamedItem(string _name)
        {
            Name = _name;
        }

        public override bool Equals(object obj)
        {
            return obj is NamedItem && ((NamedItem)obj).Name == Name;
        }
    }
}
