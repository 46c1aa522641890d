/*
 * Holds the result of driver enumeration: group nodes and driver items, each with an ID and an
 * optional parent ID, so callers can rebuild the tree. A driver item also carries the properties
 * the shell reports for it, limited to supported types, plus a driver ID read from one named
 * property.
 */
using AGInterfaces;
using AutoGRAPHShell;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AutoGRAPHService
{
    public class REnumDrivers
    {
        public RGroupItem[] Groups { get; set; }

        public RDriverItem[] Items { get; set; }
    }

    public class RGroupItem
    {
        public Guid ID { get;set; }

        public Guid? ParentID { get;set; }

        public string Name { get;set; } 
    }

    public class RDriverItem : RGroupItem
    {
        public string DriverID { get; set; }

        public RProperty[] Properties { get; set; }

        public RDriverItem()
        {
        }

        internal RDriverItem(GroupOrElementInfo a, IAutoGRAPHShell shell, string searchName)
        {
            this.ID = a.GUID;
            // A null parent marks a top-level item.
            this.ParentID = (a.Parent == null) ? (Guid?)null : a.Parent.GUID;
            this.Name = a.Name; 


            const ElementType elementType = ElementType.Driver;

            // Получить объект со всеми доступными свойствами у драйверов (значения свойств не получать).
            var dict = shell.GetPropTypes(elementType, a.GUID, true);
            // A null type map is treated as empty, so the driver gets an empty property list.
            if (dict == null)
                dict = new Dictionary<string, PropType>();
            var prop = dict.Select(n => new RegistryProperty(n.Key)).ToArray();
            // Values are fetched in one call into the RegistryProperty objects built from the type
            // names.
            shell.GetProps(elementType, a.GUID, true, prop);
            
            // Only properties whose type is listed in PropTypeTable are exported.
            this.Properties = prop.Where(n => AutoGRAPHService.AutoGRAPHSvcBase.PropTypeTable.Contains(n.type))
                .Select(n => new RProperty(n)).ToArray();

            var p = this.Properties.FirstOrDefault(n => n.Name == searchName);
            // DriverID stays null when no property has searchName, and becomes "" when that
            // property's value is not a string.
            if (p != null)
                this.DriverID = (p.Value as string) ?? "";
        }
    }
}
