/*
 * Keeps entities in insertion order and indexes each by its ID; adding a second item with an
 * existing ID throws.
 */
using System;
using System.Collections.ObjectModel;

namespace Evdavia.NET.ReportTreeInterfaces
{
    [Serializable]
    public class EntityCollection : KeyedCollection<string, IEntityObject>
    {
        
        protected override string GetKeyForItem(IEntityObject item)
        {
            return item.ID;
        }
    }
}
