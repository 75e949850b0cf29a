namespace Com.Priterel.InfoShareService.Json {
    /// <summary>
    /// a post it inside of a TIFF / PDF / DWF
    /// </summary>
    public class PostItAnnotationContract{
        /// <summary>Unique ID</summary>
        public string Id;
        /// <summary>0-based page number, -1 if the post it refers to the whole file</summary>
        public int PageNumber;
        /// <summary>X coordinate</summary>
        public int X;
        /// <summary>Y coordinate</summary>
        public int Y;
        /// <summary>if true: the post it will be acitvely visible in the viewer, otherwise it is really just an overlay.</summary>
        public bool Selectable;
        /// <summary>the annotation is read only if the current user does not or not sufficiently belongs to a certain user or user group</summary>
        public string SecurityLevelEnum;
        /// <summary>ID of the user that created the annotation.</summary>
        public string CreatorId;
        /// <summary>Creation date</summary>
        public string CreatedDate;
        /// <summary>content of the post it</summary>
        public string Text;
        /// <summary>Font infomations about the annotation text.</summary>
        public FontInfoContract FontInfo;
        /// <summary>Last modified date. If the annotation was never changed, this date is equal to CreatedDate.</summary>
        public string ModifiedDate;
    }
}
