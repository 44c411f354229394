// stand-in for WMI off Windows: the System.Management members that Program calls, answered from
// the XML repository named by WMI_REPOSITORY (each element is an instance of the class it is
// named after, its attributes are its properties, the elements inside it its related instances)
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace System.Management
{
    public class PropertyData
    {
    }

    public class ManagementBaseObject
    {
        protected XElement element;

        public object this[string propertyName] => (string)element.Attribute(propertyName);

        public IEnumerable<PropertyData> Properties => element.Attributes().Select(a => new PropertyData());
    }

    public class ManagementObject : ManagementBaseObject
    {
        string path;

        // an object path, kept and not looked up
        public ManagementObject(string path)
        {
            this.path = path;
        }

        internal ManagementObject(XElement element)
        {
            this.element = element;
        }

        public IEnumerable<ManagementObject> GetRelated(string relatedClass) =>
            element.Elements(relatedClass).Select(e => new ManagementObject(e));

        public override string ToString() => path;
    }

    public class ManagementObjectSearcher
    {
        Match query;

        // the WQL form SELECT * FROM <class> [WHERE <property>='<value>']
        public ManagementObjectSearcher(string queryString)
        {
            query = Regex.Match(queryString, @"^SELECT \* FROM (\w+)(?: WHERE (\w+)='([^']*)')?$", RegexOptions.IgnoreCase);
        }

        public IEnumerable<ManagementObject> Get() =>
            XDocument.Load(Environment.GetEnvironmentVariable("WMI_REPOSITORY"))
                .Descendants(query.Groups[1].Value)
                .Where(e => !query.Groups[2].Success || (string)e.Attribute(query.Groups[2].Value) == query.Groups[3].Value)
                .Select(e => new ManagementObject(e));
    }
}
