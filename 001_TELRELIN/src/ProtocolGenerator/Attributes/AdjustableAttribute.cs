/*
 * A field-only attribute that stores one flag name, given to the constructor and kept in FlagName.
 */
#region USING

using System;
#endregion

namespace ProtocolGenerator.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public class AdjustableAttribute : Attribute
    {
        public AdjustableAttribute(string flagname)
        {
            this.FlagName = flagname;                
        }

        public string FlagName
        {
            get;
            set;
        }
    }
}
