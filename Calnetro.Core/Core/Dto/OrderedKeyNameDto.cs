namespace Calnetro.Core.Core.Dto
{
    /// <summary>
    /// A code-list item: key, display name and position.
    /// </summary>
    public class OrderedKeyNameDto
    {
        public string Key { get; set; }

        public string Name { get; set; }

        public int Order { get; set; }
    }
}
