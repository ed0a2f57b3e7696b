/*
 * Describes an entity with an ID, a name and a link to its parent entity.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Evdavia.NET.ReportTreeInterfaces
{
    public interface IEntityObject
    {
        string ID { get; set; }
        string Name { get; set; }

        IEntityObject Parent { get; set; }
    }
}
