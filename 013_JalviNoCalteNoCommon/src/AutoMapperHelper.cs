/*
 * Extension helpers that copy data into other types through the static AutoMapper API, plus a
 * reflection-based converter from a DataTable to a list. Each mapping helper first registers a map
 * from the source type to the destination type in the shared static configuration and then maps
 * with it. ConvertToModel does not use AutoMapper and fills objects by matching column names to
 * property names.
 */
namespace JalviNo.CalteNo.Common
{
    using AutoMapper;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;


    public static class AutoMapperHelper
    {
        /// <summary>
        /// A null source yields default(T), which is null for reference types, and no map is
        /// registered.
        /// </summary>
        public static T MapTo<T>(this object obj)
        {
            if (obj == null) return default(T);
            Mapper.CreateMap(obj.GetType(), typeof(T));
            return Mapper.Map<T>(obj);
        }



        public static List<TDestination> MapToList<TDestination>(this IEnumerable source)
        {
            // The map is built from the runtime type of the first element only, and the loop exits
            // after it, so an empty sequence registers no map before the list mapping.
            foreach (var item in source)
            {
                Mapper.CreateMap(item.GetType(), typeof(TDestination));
                break;
            }

            return Mapper.Map<List<TDestination>>(source);
        }

        public static List<TDestination> MapToList<TSource, TDestination>(this IEnumerable<TSource> source)
        {
            Mapper.CreateMap<TSource, TDestination>();
            return Mapper.Map<List<TDestination>>(source);
        }

        /// <summary>
        /// Properties are copied into the supplied destination object, which is returned; with a
        /// null source the destination comes back unchanged.
        /// </summary>
        public static TDestination MapTo<TSource, TDestination>(this TSource source, TDestination destination)
            where TSource : class
            where TDestination : class
        {
            if (source == null) return destination;

            Mapper.CreateMap<TSource, TDestination>();

            return Mapper.Map<TSource, TDestination>(source, destination);
        }

        public static IEnumerable<T> DataReaderMapTo<T>(this IDataReader reader)
        {
            // Reset clears every map registered so far in the static configuration, including maps
            // made by the other helpers, before the reader map is created.
            Mapper.Reset();
            Mapper.CreateMap<IDataReader, IEnumerable<T>>();
            return Mapper.Map<IDataReader, IEnumerable<T>>(reader);
        }

        /// <summary>
        /// Builds one new T per row; properties with no same-named column, no setter or a DBNull
        /// cell keep the value T's constructor gave them.
        /// </summary>
        public static IList<T> ConvertToModel<T>(DataTable dt) where T : new()
        {
            // 定义集合     
            IList<T> ts = new List<T>();

            string tempName = "";

            foreach (DataRow dr in dt.Rows)
            {
                T t = new T();
                // 获得此模型的公共属性     
                System.Reflection.PropertyInfo[] propertys = t.GetType().GetProperties();
                foreach (System.Reflection.PropertyInfo pi in propertys)
                {
                    tempName = pi.Name;  // 检查DataTable是否包含此列      

                    if (dt.Columns.Contains(tempName) && pi.CanWrite)
                    {
                        // 判断此属性是否有Setter   
                        object value = dr[tempName];
                        if (value != DBNull.Value)
                        {
                            try
                            {
                                // The cell value is converted to the property's declared type,
                                // or its underlying type when nullable, before it is assigned.
                                value = Convert.ChangeType(value, Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType);

                                // A cell that Convert.ChangeType cannot convert raises an
                                // exception that is rethrown, so one bad cell ends the whole
                                // conversion.
                                pi.SetValue(t, value, null);
                            }
                            catch (Exception ex)
                            {
                                throw ex;
                            }
                        }
                    }
                }
                ts.Add(t);
            }
            return ts;
        }
    }
}
