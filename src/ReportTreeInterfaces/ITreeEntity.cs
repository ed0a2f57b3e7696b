/*
 * Gives entities children in an ID-keyed collection, with calls to add a child and clear the
 * parent.
 */
using System;

namespace Evdavia.NET.ReportTreeInterfaces
{
    public interface ITreeEntity : IEntityObject
    {
        TreeEntityCollection Children { get; set; }

        void AddChild(ITreeEntity child);
        void ClearParent();
        
    }

    [Serializable]
    public class TreeEntityCollection : EntityCollection
    {

    }


}
