/*
 * Lets entity properties carry a decimal precision and scale through an attribute.
 * ConfigureModelBuilder applies these to an Entity Framework DbModelBuilder, so it must be called
 * while the model is being built for the attribute to take effect.
 */
using System;
using System.Data.Entity;
using System.Linq;

namespace JalviNo.CalteNo.Common.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class Precision : System.Attribute
    {
        public byte precision { get; set; }

        public byte scale { get; set; }

        public Precision(byte precision, byte scale)
        {
            this.precision = precision;

            this.scale = scale;
        }

        public static void ConfigureModelBuilder(DbModelBuilder modelBuilder)
        {
            modelBuilder.Properties().Where(x => x.GetCustomAttributes(false).OfType<Precision>().Any()).Configure(c =>
            {
                // Reads the first Precision attribute on the property; the Where filter above
                // guarantees that one exists.
                c.HasPrecision(c.ClrPropertyInfo.GetCustomAttributes(false).OfType<Precision>().First().precision
                                , c.ClrPropertyInfo.GetCustomAttributes(false).OfType<Precision>().First().scale);
            });
        }
    }
}
