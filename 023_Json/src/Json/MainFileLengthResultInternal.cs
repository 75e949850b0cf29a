/*
 * Wraps a main file length, held as a long, under one field.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class MainFileLengthResultInternal {
        public long MainFileLengthResult;
    }
}
