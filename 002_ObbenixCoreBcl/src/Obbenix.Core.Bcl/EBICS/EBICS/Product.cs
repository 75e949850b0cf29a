/*
 * Holds a product name and an institute ID, which start with fixed defaults and can be reassigned.
 */
namespace LanviRa.EBICS
{
    public class Product
    {
        public Product()
        {
            Name = "Obbenix Financial Accounting";
            InstituteID = "Northwind Software Ltd";
        }

        public string Name { get; set; }
        public string InstituteID { get; set; }
    }
}
