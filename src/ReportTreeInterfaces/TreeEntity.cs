/*
 * Defines a tree node that the XML serializer writes one node at a time. The serializer skips
 * Children and Parent, so the link to the parent survives only as the ParentID attribute. AddChild
 * and the Parent setter keep ParentID equal to the parent's ID, and ClearParent removes both sides
 * of the link.
 */
using System;
using System.Xml.Serialization;

namespace Evdavia.NET.ReportTreeInterfaces
{
    [Serializable()]
    [XmlRoot("TreeEntity")]
    public class TreeEntity :ITreeEntity, IEntityObject
    {
        private TreeEntityCollection _children;

        private string _ID = "0";
        private string _Name = "";
        private IEntityObject _parent;
        private string strParentID = "";

        public TreeEntity()
        {
        }

        public TreeEntity(string ID, string Name)
        {
            this.ID = ID;
            this.Name = Name;
        }

        [XmlIgnore()]
        public TreeEntityCollection Children {
			get {
                // Stays null until the first AddChild or a direct set, so callers check for null
                // before looping over it.
                if (_children == null) return null;
				return _children;
			}
			set { _children = value; }
		}


        [XmlAttribute("ID")]
        public string ID {
			get { return _ID; }
			set { _ID = value; }
		}

        [XmlAttribute("Name")]
        public string Name {
			get { return _Name; }
			set { _Name = value; }
		}


        [XmlIgnore()]
        public IEntityObject Parent {
            get { return _parent; }
            // Copies the parent's ID into ParentID at the moment of assignment. Setting ParentID
            // directly does not change Parent.
            set {
                _parent = value;
                if ((_parent != null))
                    strParentID = _parent.ID;
                else
                    strParentID = "";
            }
        }

        [XmlAttribute("ParentID")]
        public string ParentID {
            get { return strParentID; }
            set { strParentID = value; }
        }

        public void AddChild(ITreeEntity child)
        {
            if (_children == null) {
                _children = new TreeEntityCollection();
            }

            // Blank or whitespace IDs are refused. The collection is already created by this
            // point, so a refused child still leaves Children empty rather than null.
            if (child.ID.Trim().Length <= 0)
            {
                throw new Exception("No Id Specified for item");
            }
            _children.Add(child);

            // Setting Parent also rewrites the child's ParentID to this node's ID.
            child.Parent = this;
        }

        public void ClearParent()
        {
            ITreeEntity parentEnt = null;

            if (Parent != null)
            {
                // This cast needs the parent to implement ITreeEntity. ParentID is blanked even
                // when there was no parent.
                parentEnt = (ITreeEntity)Parent;
                parentEnt.Children.Remove(this);
                Parent = null;
            }
            strParentID = "";
        }
    }
}
