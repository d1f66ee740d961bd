/*
 * Declares a marker attribute for generic parameters; both constructors ignore their input and
 * store nothing.
 */
namespace ExtraConstraints
{
    using System;

    [AttributeUsage(AttributeTargets.GenericParameter)]
    public class DelegateConstraintAttribute : Attribute
    {
        public DelegateConstraintAttribute()
        {
        }

        public DelegateConstraintAttribute(Type type)
        {
        }
    }

}
