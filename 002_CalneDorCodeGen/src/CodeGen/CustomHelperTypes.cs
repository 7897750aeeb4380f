/*
 * A dictionary of helper types keyed by name; AddAll copies the pairs one at a time, and because
 * Add throws on a key already present, pairs added before a duplicate stay in place.
 */
using System;
using System.Collections.Generic;

namespace CalneDor.CodeGen
{
    public class CustomHelperTypes : Dictionary<string, Type>
    {
        public void AddAll(IDictionary<string, Type> additionalTypes)
        {
            foreach (var t in additionalTypes)
                Add(t.Key, t.Value);
        }

    }
}
