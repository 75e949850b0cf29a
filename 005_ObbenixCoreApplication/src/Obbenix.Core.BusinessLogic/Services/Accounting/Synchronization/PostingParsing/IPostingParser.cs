/*
 * Declares parsing postings from a stream, guided by the file name and a Template.
 */
using System;
using System.Collections.Generic;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.PostingParsing
{
    public interface IPostingParser
    {
        IEnumerable<IPosting> Parse(String fileName, Template template, System.IO.Stream stream);
    }
}
