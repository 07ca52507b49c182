/*
 * Validates, and collects errors from, either a single register component or every public
 * register-component property of a composite object. The matching properties are found once per
 * type argument by reflection in the static constructor and reused by both methods. Validation
 * does not throw component errors; GetExceptions reads each component's HasError and Exception
 * afterwards, so its result reflects the last validation run.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace AT.Protocols.Register.Components
{
    internal class ValidationHelper<T>
    {
        private static readonly PropertyInfo[] RegisterComponentProperties;

        static ValidationHelper()
        {
            var rcbType = typeof(RegisterComponentBase);
            var allProperties = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);

            var ps = new List<PropertyInfo>();
            foreach (var property in allProperties)
            {
                // Only properties declared with a class type assignable to RegisterComponentBase
                // are kept. A property typed as an interface or object is skipped even if it holds
                // a component.
                if (property.PropertyType.IsClass && rcbType.IsAssignableFrom(property.PropertyType))
                {
                    ps.Add(property);
                }
            }

            RegisterComponentProperties = ps.ToArray();
        }

        public void ValidateRegisterComponents(T complexObject)
        {
            if (complexObject == null)
            {
                throw new ArgumentNullException("complexObject");
            }

            // A component passed directly is validated alone, and its own properties are not
            // scanned.
            if (complexObject is RegisterComponentBase)
            {
                ((RegisterComponentBase)(object)complexObject).Validate();
                return;
            }

            for (int i = 0; i < RegisterComponentProperties.Length; i++)
            {
                // Properties are read in the order reflection returned them, and each component is
                // validated in turn.
                var item = (RegisterComponentBase) RegisterComponentProperties[i].GetValue(complexObject, null);
                item.Validate();
            }
        }

        public List<Exception> GetExceptions(T complexObject)
        {
            if (complexObject == null)
            {
                throw new ArgumentNullException("complexObject");
            }

            var result = new List<Exception>();

            if (complexObject is RegisterComponentBase)
            {
                var item = (RegisterComponentBase)(object)complexObject;
                if (item.HasError)
                {
                    result.Add(item.Exception);
                }
                return result;
            }

            for (int i = 0; i < RegisterComponentProperties.Length; i++)
            {
                var item = (RegisterComponentBase)RegisterComponentProperties[i].GetValue(complexObject, null);
                if (item.HasError)
                {
                    result.Add(item.Exception);
                }
            }

            return result;
        }
    }
}
