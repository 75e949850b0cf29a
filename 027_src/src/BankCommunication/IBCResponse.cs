/*
 * Extends IBCResult with a settable list of response content files.
 */
using System.Collections.Generic;

namespace SelviRel
{
    public interface IBCResponse : IBCResult
    {
        List<IBCContentFile> ResponseContent { get; set; }
    }
}
