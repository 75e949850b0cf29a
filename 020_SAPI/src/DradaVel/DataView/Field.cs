/*
 * Gives every kind of field a settable Name, which FilterField, OrderField and SelectField inherit
 * and DataViewManager matches against view items ignoring case. ToString and FromString work with
 * the bare name; FilterField overrides both to add an operator and a value.
 */
using System;
using System.Runtime.InteropServices;

namespace DradaVel.DataView
{
    [ComVisible(false)]
    public interface IField
    {
        string Name { get; set; }
    }

    [ComVisible(false)]
    public abstract class Field : IField
    {
        public String Name { get; set; }
      
        protected Field()
        {
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Nustato pavadinima is stringo
        /// </summary>
        /// <param name="value"></param>
        public virtual void FromString(String value)
        {
            Name = value;
        }
    }
}
