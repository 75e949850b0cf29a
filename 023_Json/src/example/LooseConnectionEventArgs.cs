/*
 * Declares an empty class, not derived from EventArgs, that carries no data.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class LooseConnectionEventArgs{
    }
}
