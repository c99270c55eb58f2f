// Stands in for the CodeFirstStoreFunctions NuGet package (not served here): its FunctionsConvention<T>,
// the only member 017 EvmetorRepository calls. It registers the scalar [DbFunction] methods declared on T
// as composable store functions of the given schema, so that LINQ to Entities can call them.
using System;
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Linq;
using System.Reflection;

namespace CodeFirstStoreFunctions
{
    public class FunctionsConvention<T> : IStoreModelConvention<EntityContainer>
    {
        private readonly string _defaultSchema;

        public FunctionsConvention(string defaultSchema)
        {
            _defaultSchema = defaultSchema;
        }

        public void Apply(EntityContainer item, DbModel model)
        {
            var methods = typeof(T).GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            foreach (var method in methods)
            {
                var attribute = method.GetCustomAttribute<DbFunctionAttribute>();
                if (attribute == null)
                {
                    continue;
                }
                var parameters = method.GetParameters()
                    .Select(p => FunctionParameter.Create(p.Name, StoreType(model, p.ParameterType), ParameterMode.In))
                    .ToArray();
                var returnValue = FunctionParameter.Create("ReturnValue", StoreType(model, method.ReturnType), ParameterMode.ReturnValue);
                var function = EdmFunction.Create(attribute.FunctionName, attribute.NamespaceName, DataSpace.SSpace,
                    new EdmFunctionPayload
                    {
                        Schema = _defaultSchema,
                        StoreFunctionName = attribute.FunctionName,
                        IsComposable = true,
                        IsBuiltIn = false,
                        IsNiladic = false,
                        IsAggregate = false,
                        Parameters = parameters,
                        ReturnParameters = new[] { returnValue },
                    }, null);
                model.StoreModel.AddItem(function);
            }
        }

        private static EdmType StoreType(DbModel model, Type clrType)
        {
            var type = Nullable.GetUnderlyingType(clrType) ?? clrType;
            // Only primitive types map here, so an IQueryable result, which the real package
            // registers as a table-valued function, makes First throw.
            var edmType = PrimitiveType.GetEdmPrimitiveTypes().First(t => t.ClrEquivalentType == type);
            return model.ProviderManifest.GetStoreType(TypeUsage.CreateDefaultTypeUsage(edmType)).EdmType;
        }
    }
}
