/*
 * Empty serializable root class shared by the sheet, report and table entity types.
 */
using System;

namespace JalviNo.CalteNo.Entity
{
    [Serializable]
    public class BaseEntity
    {

    }
}
