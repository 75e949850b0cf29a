/*
 * Keeps a single content string: Deserialize stores its input and returns it unchanged, while
 * Serialize and Content return the last stored value. Before any Deserialize call, that value is
 * empty.
 */
using System;

namespace ZALVILIX
{
    public class DocumentManager
    {
        string _content = string.Empty;

        public virtual string Serialize()
        {
            return _content;
        }

        public virtual object Deserialize(string content)
        {
            // Passing null stores null, so Serialize and Content then return null, not empty.
            _content = content;

            return _content;
        }

        public string Content
        {
            get { return _content; }
        }

        public virtual string GetID
        {
            // Each read makes a new GUID, so two reads give different IDs; keep the value if it is
            // needed twice.
            get { return Guid.NewGuid().ToString(); }
        }
    }

    public class CreditorScheme
    {
        public string Id { get; set; }
        public string SchmeNm { get; set; }
    }
}
