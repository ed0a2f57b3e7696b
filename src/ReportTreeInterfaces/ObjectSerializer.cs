/*
 * Converts objects to XML text and back with XmlSerializer, building a new serializer for the
 * given type on each call; Deserialize returns a plain object that callers cast to that type.
 */
using System;
using System.Xml.Schema;
using System.IO;
using System.Xml.Serialization;

namespace Evdavia.NET.ReportTreeInterfaces
{
    public abstract class ObjectSerializer
    {

        public static string Serialize(object objSave, Type objType)
        {
            XmlSerializer objSerializer = new XmlSerializer(objType);
            StringWriter sw = new StringWriter();
            objSerializer.Serialize(sw, objSave);
            string retVal = sw.ToString();
            return retVal;
        }

        public static object Deserialize(string XML, Type objType)
        {
            XmlSerializer objSerializer = new XmlSerializer(objType);
            return objSerializer.Deserialize(new StringReader(XML));
        }
    }
}
