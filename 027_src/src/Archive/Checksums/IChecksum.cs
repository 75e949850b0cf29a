/*
 * Declares a checksum with a long Value getter, Reset, and Update overloads taking an int, a whole
 * buffer or a buffer range.
 */
namespace SelviRel.Archive.Checksums {
    
    
    public interface IChecksum {
        
        long Value {
            get;
        }
        
        void Reset();
        
        void Update(int value);
        
        void Update(byte[] buffer);
        
        void Update(byte[] buffer, int offset, int count);
    }
}
