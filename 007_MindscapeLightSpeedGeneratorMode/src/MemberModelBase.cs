/*
 * Generation settings shared by members: the method attributes used for the generated property and
 * whether a property is generated at all.
 */
using System;
using System.Reflection;

namespace Mindscape.LightSpeed.Generator.Model
{
    public class MemberModelBase : AttributedElement
    {
        public MethodAttributes PropertyAttributes
        {
            get
            {
                return _propertyAttributes;
            }
            set
            {
                _propertyAttributes = value;
            }
        }

        public Boolean GenerateProperty
        {
            get
            {
                return _generateProperty;
            }
            set
            {
                _generateProperty = value;
            }
        }

        /// <summary>
        /// Defaults to public access with generation switched on, so a member is emitted as a
        /// public property unless these are changed.
        /// </summary>
        private MethodAttributes _propertyAttributes = MethodAttributes.Public;
        private Boolean _generateProperty = true;
    } 
}
