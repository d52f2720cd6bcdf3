/// <summary>
/// Kind of a catalogue item; only keys become inventory items.
/// </summary>
public enum ItemType
{
    Key
}
