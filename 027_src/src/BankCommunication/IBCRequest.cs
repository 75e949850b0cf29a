/*
 * Declares a request with an optional date range, manager Type objects and a list of content
 * files.
 */
using System;
using System.Collections.Generic;

namespace SelviRel
{
    public interface IBCRequest
    {
        DateTime? DateFrom { get; set; }

        DateTime? DateUntil { get; set; }

        List<Type> Managers { get; set; }

        List<IBCContentFile> RequestContent { get; set; }
    }
}
