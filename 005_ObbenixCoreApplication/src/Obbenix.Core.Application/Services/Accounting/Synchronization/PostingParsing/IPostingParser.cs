/*
 * Declares parsing a stream into postings using a Template; the file name is passed alongside the
 * stream.
 */
using System.Collections.Generic;
using System.IO;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public interface IPostingParser
    {
        IEnumerable<IPosting> Parse(string fileName, Template template, Stream stream);
    }
}
