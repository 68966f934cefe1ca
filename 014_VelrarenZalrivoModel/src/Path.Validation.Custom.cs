using System;
using System.ComponentModel.DataAnnotations;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.Model
{
    // This module contains methods that can be used to implement 
    // property or cross-property validation rules.  You can reference
    // any properties on this type that are mapped to properties and
    // navigation properties on the underlying entity.
    //
    // For simple validation on scalar properties, you can attach 
    // attributes directly to the partial property definitions if you 
    // want to be able to generate client-side validations using the 
    // DataAnnotations described in System.ComponentModel.DataAnnotations.
    // If you attach attributes to properties in this file, you will
    // probably need to attach the same attribute to the underlying 
    // property on the entity (in the .Context.cs file).
    //
    // To create custom attributes, extend ValidationAttribute or define
    // any class that implements a public bool IsValid(<Type of Property>) method.
    public partial class Path
    {
        /// <summary>
        /// The key is boxed as object, so compare it with Equals rather than ==.
        /// </summary>
        public object PrimaryKey
        {
            get { return PathId; }
        }
    }
}
