using System.Collections.Generic;

/// <summary>
/// A plain Dictionary kept as its own type for the game's saved and served data.
/// </summary>
public class DictionaryFixed<K, V> : Dictionary<K, V>
{
}
