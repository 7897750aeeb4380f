/*
 * Wraps a string dictionary as a property bag whose public indexer is read-only and returns an
 * empty string for a missing key instead of throwing. Writing by key is possible only through the
 * IDictionary interface indexer, which overwrites any existing value. Add throws on a duplicate
 * key, as the underlying Dictionary does.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace CalneDor.Core.CodeGen
{
  public class CustomProperties : IDictionary<string, string>
  {
    private readonly Dictionary<string, string> _properties = new Dictionary<string, string>();

    public string this[string key]
    {
      // This takes two lookups, ContainsKey and then the index; a null key throws
      // ArgumentNullException from the Dictionary.
      get { return _properties.ContainsKey(key) ? _properties[key] : String.Empty; }      
    }

    public IEnumerable<string> Keys => _properties.Keys;

    public IEnumerable<string> Values => _properties.Values;

    public int Count => _properties.Count;

    ICollection<string> IDictionary<string, string>.Keys => _properties.Keys;

    ICollection<string> IDictionary<string, string>.Values => _properties.Values;

    public bool IsReadOnly => false;

    string IDictionary<string, string>.this[string key] { get => this[key]; set => _properties[key] = value; }

    public void Add(string key, string value)
    {
      _properties.Add(key, value);
    }

    public bool ContainsKey(string key)
    {
      return _properties.ContainsKey(key);
    }

    public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
    {
      return _properties.GetEnumerator();
    }

    public bool TryGetValue(string key, out string value)
    {
      return _properties.TryGetValue(key, out value);
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return _properties.GetEnumerator();
    }

    public bool Remove(string key)
    {
      return _properties.Remove(key);
    }

    public void Add(KeyValuePair<string, string> item)
    {
      _properties.Add(item.Key, item.Value);
    }

    public void Clear()
    {
      _properties.Clear();
    }

    /// <summary>
    /// Matches on the key alone, so a pair with the same key but a different value still counts as
    /// contained.
    /// </summary>
    public bool Contains(KeyValuePair<string, string> item)
    {
      return _properties.ContainsKey(item.Key);
    }

    public void CopyTo(KeyValuePair<string, string>[] array, int arrayIndex)
    {
      ((ICollection)_properties).CopyTo(array, arrayIndex);
    }

    /// <summary>
    /// Removes by key alone, whatever value the pair carries.
    /// </summary>
    public bool Remove(KeyValuePair<string, string> item)
    {
      return _properties.Remove(item.Key);
    }
  }
}
