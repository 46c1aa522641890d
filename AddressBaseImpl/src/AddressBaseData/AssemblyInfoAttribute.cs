/*
 * Declares an attribute that accepts a string argument and does not store it.
 */
using System; 

        namespace AddressBaseData{
    class AssemblyInfoAttribute : Attribute{
        public AssemblyInfoAttribute(string str){}
    }
}
