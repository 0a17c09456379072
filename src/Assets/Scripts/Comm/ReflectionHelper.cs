/*
 * Creates objects from type names by reflection; the first two overloads prefix the name with
 * Assets.Scripts.Comm.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

namespace Assets.Scripts.Comm
{
    public static class ReflectionHelper
    {
        public static T CreateInstance<T>( string fullName )
        {
            // The name is qualified with the executing assembly's full display name; an unknown
            // type makes Type.GetType return null, and CreateInstance then throws.
            Assembly assembly = Assembly.GetExecutingAssembly( );
            string typeName = "Assets.Scripts.Comm." + fullName + "," + assembly;
            Type type = Type.GetType( typeName );
            // Passing true lets a non-public parameterless constructor be used.
            object instance = Activator.CreateInstance( type, true );
            return (T)instance;
        }

        public static T CreateInstance<T>( string fullName, string assemblyName )
        {
            string typeName = "Assets.Scripts.Comm." + fullName + "," + assemblyName;
            Type type = Type.GetType( typeName );
            object instance = Activator.CreateInstance( type, true );
            return (T)instance;
        }

        public static T CreateInstance<T>( string assemblyName, string nameSpace, string className )
        {
            try
            {

                string fullName = nameSpace + "." + className;//命名空间.类型名
                object ect = System.Reflection.Assembly.Load( assemblyName ).CreateInstance( fullName );
                return (T)ect;


            }
            catch
            {
                // Any failure, such as a failed load or cast, yields default(T); an unknown type
                // name gives null from Assembly.CreateInstance.
                return default( T );
            }
        }

    }
}
