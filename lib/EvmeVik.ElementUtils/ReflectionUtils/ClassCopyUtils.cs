using System.Linq;
using System.Reflection;

namespace EvmeVik.ElementUtils.ReflectionUtils
{
    public static class ClassCopyUtils
    {
        /// <summary>
        /// Copies every readable and writable public property of the base class onto the derived
        /// object, so a derived copy keeps the base object's values.
        /// </summary>
        public static void CopyBaseClassValuesToDerivedClass<TBase, TDerived>(this TBase source, TDerived target)
            where TDerived : TBase
        {
            foreach (PropertyInfo property in typeof(TBase).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                         .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0))
                property.SetValue(target, property.GetValue(source));
        }
    }
}
