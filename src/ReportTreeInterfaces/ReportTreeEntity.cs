/*
 * Extends the tree node with code fields and a rule string, and saves or restores a whole tree as
 * one text file. Saving writes each node as its own XML chunk in pre-order, each followed by a '|'
 * separator. Loading splits on '|', deserializes each chunk, rebuilds the links by matching
 * ParentID to ID, and copies the first chunk into the current instance. Rule strings become
 * IMatchRule objects through MatchRuleFactory, either for one node or for a node and all its
 * descendants.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Evdavia.NET.ReportingTrees;
using System.Collections;

namespace Evdavia.NET.ReportTreeInterfaces
{
    [Serializable()]
    [XmlRoot("TreeEntity")]
    public class ReportTreeEntity : TreeEntity
    {

        public ReportTreeEntity()
        {
        }

        public ReportTreeEntity(string ID, string Name)
            : base(ID, Name)
        {
        }

        public ReportTreeEntity(string ID, string Name, string Rule)
            : base(ID, Name)
        {
            BusinessRule = Rule;
        }

        public ReportTreeEntity(string FileName) //used when loading from a file
        {
            // A missing file leaves the new entity with its default values and raises no error.
            Load(FileName);
        }


        public string SimpleFilterValue { get; set; }

        public string CompanyCode { get; set; }

        public string Code { get; set; }

        public string BusinessRule { get; set; }

        public string DistributionDirective { get; set; }

        /// <summary>
        /// A node's own rule takes priority. Only when BusinessRule is null are descendant rules
        /// gathered recursively and joined with " OR ", skipping empty ones. Example: a node with
        /// no rule whose children hold "4*" and "5*" yields "4* OR 5*".
        /// </summary>
        private string getAllBusinessRules(ReportTreeEntity rte)
        {
            if (rte.BusinessRule == null)
            {
                if (rte.Children == null)
                {
                    return "";
                }
                else
                {
                    string allBusinessRules = "";
                    string currChildBusinessRule = "";
                    foreach (ReportTreeEntity child in rte.Children)
                    {
                        currChildBusinessRule = getAllBusinessRules(child);
                        if (currChildBusinessRule.Length > 0)
                        {
                            if (allBusinessRules.Length > 0)
                            {
                                allBusinessRules = allBusinessRules + " OR ";
                            }
                            allBusinessRules = allBusinessRules + currChildBusinessRule;
                        }
                    }
                    return allBusinessRules;
                }
            }
            else
            {
                return rte.BusinessRule;
            }

        }

        public string BusinessRules()
        {
            return getAllBusinessRules(this);
        }

        [XmlIgnore()]
        public IMatchRule MatchRule
        {
            // A new rule object is built on every read. It is null when BusinessRule is null,
            // empty, or contains spaces but no TO, AND or OR keyword.
            get { return Evdavia.NET.ReportingTrees.MatchRuleFactory.GetMatchRule(BusinessRule); }
        }

        [XmlIgnore()]
        public List<IMatchRule> AllMatchRules
        {
            get { return GetAllRules(this); }
        }

        /// <summary>
        /// Collects the non-null rules of this node and then each child's subtree, giving
        /// pre-order.
        /// </summary>
        private List<IMatchRule> GetAllRules(ReportTreeEntity startingFromEntity)
        {
            List<IMatchRule> allRules = new List<IMatchRule>();
            if (startingFromEntity.MatchRule != null)
            {
                allRules.Add(startingFromEntity.MatchRule);
            }

            if (startingFromEntity.Children != null)
            {
                foreach (ReportTreeEntity child in startingFromEntity.Children)
                {
                    allRules.AddRange(GetAllRules(child));
                }
            }

            return allRules;
        }


        public string SerializationString()
        {
            string xmlString = "";

            // The serializer skips Children, so each chunk holds only this node. The recursion
            // below appends the children after the separator.
            xmlString = ObjectSerializer.Serialize(this, typeof(ReportTreeEntity));
            xmlString += Environment.NewLine;
            xmlString += Environment.NewLine;
            xmlString += "|";

            if (Children != null)
            {
                // If a parent category then loop through children to write entire tree
                foreach (ReportTreeEntity child in Children)
                {
                    xmlString += child.SerializationString();
                }
            }

            return xmlString;
        }


        public void Save(string filename)
        {
            // The check parses the name as a Uri, so filename must be an absolute drive path or
            // UNC path.
            if (SupportingFunctions.ContainsIllegalFileNameChars(filename))
            {
                throw new Exception(string.Format("The filename {0} contains illegal characters", filename));
            }
            
            System.IO.File.WriteAllText(filename,SerializationString());
        }

        private void Load(string filename) //called from non-default constructor
        {
            if (File.Exists(filename))
            {
                string fileText = System.IO.File.ReadAllText(filename);
                Deserialize(fileText);
            }
        }

        /// <summary>
        /// Searches ObjEnt and its descendants depth first and returns the first node whose ID
        /// equals the Guid's default string form, which is lowercase with hyphens. IDs stored in
        /// another case or format are not found, and null is returned when nothing matches.
        /// </summary>
        public ReportTreeEntity GetChildByID(ReportTreeEntity ObjEnt, Guid uniqueID)//only call this off the entity up the "top"
        {
            if (ObjEnt.ID == uniqueID.ToString())
            {
                return ObjEnt;
            }

            if (ObjEnt.Children != null)
            {
                foreach (ReportTreeEntity childEnt in ObjEnt.Children)
                {
                    ReportTreeEntity returnedEnt = GetChildByID(childEnt, uniqueID);
                    if (returnedEnt != null)
                    {
                        return returnedEnt;
                    }
                }
            }
            return null;
        }

        private void Deserialize(string XML) //called from non-default constructor
        {
            ReportTreeEntity tempEnt = null;
            ArrayList entities = new ArrayList();

            // A '|' inside any serialized value would also split that chunk, because this
            // character is the only separator.
            string[] xmlVals = XML.Split(new char[] { '|' });
            foreach (string val in xmlVals)
            {
                if (val.Trim().Length > 0)
                {
                    tempEnt = (ReportTreeEntity)ObjectSerializer.Deserialize(val, typeof(ReportTreeEntity));
                    entities.Add(tempEnt);
                }
            }

            // Every ordered pair is compared, so each chunk is attached under every chunk whose ID
            // equals its ParentID. Attachment happens in file order.
            foreach (ReportTreeEntity child in entities)
            {
                foreach (ReportTreeEntity compTo in entities)
                {
                    if (child.ID == compTo.ParentID)
                    {
                        child.AddChild(compTo);
                    }
                }
               
            }
            //loaded all entities
            //now set this instance's values to the ones loaded

            tempEnt = ((ReportTreeEntity)entities[0]);

            Name = tempEnt.Name;
            ID = tempEnt.ID;
            Code = tempEnt.Code;
            CompanyCode = tempEnt.CompanyCode;
            SimpleFilterValue = tempEnt.SimpleFilterValue;
            Parent = tempEnt.Parent;
            Children = tempEnt.Children;
            // The loaded children hang under this instance, not under the chunk it was copied from.
            if (Children != null)
            {
                foreach (ReportTreeEntity child in Children)
                {
                    child.Parent = this;
                }
            }
            BusinessRule = tempEnt.BusinessRule;
            DistributionDirective = tempEnt.DistributionDirective;
        }

 
    }
}
