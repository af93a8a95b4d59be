// Stand-in for the host's feature manager: serves the flash management feature and makes objects by type name.
using System;
using torneTec.PlatformManagement.PlatformObjects.Spw;
using torneTec.PlatformManagement.PlatformObjects.Utils;

namespace torneTec.PlatformManagement.Foundation
{
    public class FeatureManager : IObjectFactory
    {
        private readonly FlashManagementProvider flashManagementProvider = new FlashManagementProvider();

        public object GetFeature(string name)
        {
            return name == "FlashManagementProvider" ? flashManagementProvider : null;
        }

        public T CreateFromQualifiedName<T>(string qualifiedName, bool throwOnError, int index)
        {
            Type type = Type.GetType(qualifiedName, throwOnError);
            return type == null ? default : (T)Activator.CreateInstance(type);
        }
    }
}
