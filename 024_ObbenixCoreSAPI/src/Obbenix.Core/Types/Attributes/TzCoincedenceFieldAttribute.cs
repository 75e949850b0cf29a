/*
 * Marker attribute with no members or data of its own.
 */
using System;

namespace IxtaVik
{
    public class TzCoincedenceFieldAttribute : Attribute
    {

    }
}
