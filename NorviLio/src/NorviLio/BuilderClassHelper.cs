using DevExpress.Xpo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace NorviLio
{
    /// <summary>
    /// Builds non-persistent subclasses of persistent types at run time and caches them by name.
    /// </summary>
    public static class BuilderClassHelper
    {
        /// <summary>
        /// A shared static cache with no locking, so calls from several threads can race on the
        /// same name.
        /// </summary>
        public static Dictionary<string, Type> CreatedTypes = new Dictionary<string, Type>();

        /// <summary>
        /// The new type exposes the base type's public constructors, and this uses its
        /// parameterless one.
        /// </summary>
        public static object CreateNewObject<T>(Session session)
        {
            //Clone normal class
            Type _type = CompileResultType<T>(session, true);
            return Activator.CreateInstance(_type);
        }

        public static Type CreateNewType<T>(Session session)
        {
            return CompileResultType<T>(session, true);
        }

        /// <summary>
        /// Copia uma classe para outra classe que não seja persistente.
        /// Normalmente utilizado para obter os resultados de uma consulta (Select) que precisam 
        /// da estrutura de uma classe persistente mas o resultado é de classes não relacionadas
        /// </summary>
        /// <typeparam name="T">Tipo da classe base</typeparam>
        /// <param name="session">Sessão do objeto na memória</param>
        /// <param name="forceCreateProperties">Força a criação das propriedades não existentes (a classe é dinâmica)</param>
        /// <returns>Retorna o tipo da classe dinâmica</returns>
        public static Type CompileResultType<T>(Session session, bool forceCreateProperties = true)
        {
            // T must have a public constructor that takes a session, or this throws.
            var sourceObj = Activator.CreateInstance(typeof(T), session);

            // The new type derives from T's base type, not from T, so T's own members are copied
            // as properties instead.
            Type sourceType = (sourceObj.GetType().BaseType != null ? sourceObj.GetType().BaseType : sourceObj.GetType());
            // The cache key is the full type name plus NP; for example, App.Foo becomes App.FooNP.
            var _fullName = sourceObj.GetType().FullName + "NP";

            Type _result = null;
            TypeBuilder builder = null;

            // Once a name is cached, forceCreateProperties has no effect for later calls.
            if (CreatedTypes.ContainsKey(_fullName))
            {
                _result = CreatedTypes[_fullName];
            }
            else
            {
                builder = GetTypeBuilder(_fullName, sourceType);
                // Constructors are copied from the base type the new type derives from.
                CreatePassThroughConstructors(builder, sourceType);

                //Cria as propriedades que não existem na classe que precisam existir
                if (forceCreateProperties)
                {
                    // Only properties declared on T itself are copied; inherited ones come from
                    // the base type.
                    foreach (PropertyInfo p in sourceObj.GetType().GetProperties().Where(p => p.DeclaringType == sourceObj.GetType()))
                    {
                        CreateProperty(builder, p.Name, p.PropertyType, p.CustomAttributes.Any(a => a.AttributeType == typeof(NonPersistentAttribute)));
                    }
                }

                var _nonPersistentAttributeConstructor = typeof(NonPersistentAttribute).GetConstructor(new Type[] { });
                var _nonPersistentAttributeBuilder = new CustomAttributeBuilder(_nonPersistentAttributeConstructor, new object[] { });
                // The whole type is marked non-persistent so the ORM does not map it to a table.
                builder.SetCustomAttribute(_nonPersistentAttributeBuilder);
                var _newType = builder.CreateType();
                CreatedTypes.Add(_fullName, _newType);
                _result = _newType;
            }

            return _result;
        }

        /// <summary>
        /// Obtém o construtor do tipo "TypeBuilder" (Emit) a partir de nome e tipo base para herança.
        /// </summary>
        /// <param name="className">Nome da classe para criação</param>
        /// <param name="baseType">Tipo base (TypeBuilder.BaseType) da classe</param>
        /// <returns></returns>
        private static TypeBuilder GetTypeBuilder(string className, Type baseType)
        {
            AssemblyName assemblyName = new AssemblyName(className);
            // A new in-memory assembly is created for each type; Run access means it cannot be
            // saved to disk.
            AssemblyBuilder assemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Run);
            ModuleBuilder moduleBuilder = assemblyBuilder.DefineDynamicModule("MainModule");
            return moduleBuilder.DefineType(className, TypeAttributes.Public | TypeAttributes.AutoClass | TypeAttributes.BeforeFieldInit, baseType);
        }

        /// <summary>
        /// Creates public constructors in a given type for all public and protected constructors of
        /// its base type. This is required for classes that have no default constructors to make them
        /// usable.
        /// </summary>
        /// <param name="builder">The type builder to use for construction generation.</param>
        /// <param name="baseType">The base type to copy constructors from.</param>
        public static void CreatePassThroughConstructors(this TypeBuilder builder, Type baseType)
        {
            // GetConstructors returns only public constructors, so protected ones are not copied.
            foreach (var constructor in baseType.GetConstructors()) {
                var parameters = constructor.GetParameters();

                // Skip those constructors with variant parameters. We don't support variant constructors
                // here.
                if (parameters.Length > 0
                    && parameters.Last().IsDefined(typeof(ParamArrayAttribute), false))
                {
                    continue;
                }

                var parameterTypes = parameters.Select(p => p.ParameterType).ToArray();
                var constructorBuilder = builder.DefineConstructor(
                    MethodAttributes.Public,
                    constructor.CallingConvention,
                    parameterTypes,
                    parameters.Select(p => p.GetRequiredCustomModifiers()).ToArray(),
                    parameters.Select(p => p.GetOptionalCustomModifiers()).ToArray());

                for (var i = 0; i < parameters.Length; i++)
                {
                    var parameter = parameters[i];
                    // Parameter positions start at 1, because position 0 is the return value.
                    var parameterBuilder = constructorBuilder.DefineParameter(i + 1, parameter.Attributes, parameter.Name);

                    if ((parameter.Attributes & ParameterAttributes.HasDefault) != 0)
                    {
                        parameterBuilder.SetConstant(parameter.RawDefaultValue);
                    }

                    // Copy any attributes that are applied to the parameter.
                    foreach (var attribute in BuildCustomAttributes(parameter.GetCustomAttributesData()))
                    {
                        parameterBuilder.SetCustomAttribute(attribute);
                    }
                }

                foreach (var attribute in BuildCustomAttributes(constructor.GetCustomAttributesData()))
                {
                    constructorBuilder.SetCustomAttribute(attribute);
                }

                var generator = constructorBuilder.GetILGenerator();
                generator.Emit(OpCodes.Nop);
                generator.Emit(OpCodes.Ldarg_0);
                // Loads every argument in order so the base constructor gets them unchanged.
                for (var i = 1; i <= parameters.Length; i++)
                {
                    generator.Emit(OpCodes.Ldarg, i);
                }

                generator.Emit(OpCodes.Call, constructor);
                generator.Emit(OpCodes.Ret);
            }
        }

        private static CustomAttributeBuilder[] BuildCustomAttributes(IEnumerable<CustomAttributeData> customAttributes)
        {
            return customAttributes.Select(attribute =>
            {
                var constructorArgs = attribute.ConstructorArguments.Select(a => a.Value).ToArray();

                // Property and field names are split by member kind; the Where filter keeps each
                // value list lined up with its names.
                var namedProperties = attribute.NamedArguments.Select(a => a.MemberInfo).OfType<PropertyInfo>().ToArray();
                var namedPropertyValues = attribute.NamedArguments.Where(a => a.MemberInfo is PropertyInfo).Select(a => a.TypedValue.Value).ToArray();

                var namedFields = attribute.NamedArguments.Select(a => a.MemberInfo).OfType<FieldInfo>().ToArray();
                var namedFieldValues = attribute.NamedArguments.Where(a => a.MemberInfo is FieldInfo).Select(a => a.TypedValue.Value).ToArray();

                return new CustomAttributeBuilder(
                    attribute.Constructor,
                    constructorArgs,
                    namedProperties,
                    namedPropertyValues,
                    namedFields,
                    namedFieldValues);
            }).ToArray();
        }

        private static void CreateProperty(TypeBuilder tb, string propertyName, Type propertyType, bool containNonPersistentAttribute)
        {
            // A private backing field named with an underscore prefix and the property name; for
            // example, Name gets _Name.
            FieldBuilder fieldBuilder = tb.DefineField("_" + propertyName, propertyType, FieldAttributes.Private);

            PropertyBuilder propertyBuilder = tb.DefineProperty(propertyName, System.Reflection.PropertyAttributes.HasDefault, propertyType, null);
            MethodBuilder getPropMthdBldr = tb.DefineMethod("get_" + propertyName, MethodAttributes.Public | MethodAttributes.HideBySig | MethodAttributes.SpecialName, propertyType, Type.EmptyTypes);
            ILGenerator getIl = getPropMthdBldr.GetILGenerator();

            getIl.Emit(OpCodes.Ldarg_0);
            getIl.Emit(OpCodes.Ldfld, fieldBuilder);
            getIl.Emit(OpCodes.Ret);

            MethodBuilder setPropMthdBldr =
                tb.DefineMethod("set_" + propertyName,
                  MethodAttributes.Public | MethodAttributes.HideBySig | MethodAttributes.SpecialName,
                  null, new Type[] { propertyType });

            ILGenerator setIl = setPropMthdBldr.GetILGenerator();
            Label modifyProperty = setIl.DefineLabel();
            Label exitSet = setIl.DefineLabel();

            // The labels are set but never jumped to, so the setter simply stores the value and
            // returns.
            setIl.MarkLabel(modifyProperty);
            setIl.Emit(OpCodes.Ldarg_0);
            setIl.Emit(OpCodes.Ldarg_1);
            setIl.Emit(OpCodes.Stfld, fieldBuilder);

            setIl.Emit(OpCodes.Nop);
            setIl.MarkLabel(exitSet);
            setIl.Emit(OpCodes.Ret);

            propertyBuilder.SetGetMethod(getPropMthdBldr);
            propertyBuilder.SetSetMethod(setPropMthdBldr);

            // Keeps the source property's non-persistent marker on the copied property.
            if (containNonPersistentAttribute == true)
            {
                var nonPersistentAttributeConstructor = typeof(NonPersistentAttribute).GetConstructor(new Type[] { });
                var nonPersistentAttributeBuilder = new CustomAttributeBuilder(nonPersistentAttributeConstructor, new object[] { });
                propertyBuilder.SetCustomAttribute(nonPersistentAttributeBuilder);
            }
        }
    }
}
