/*
 * Holds a bank connection setting's ID and name, with a comparer that counts two items as equal
 * when their IDs match, whatever their names.
 */
using System.Collections.Generic;

namespace PelvaTor.Reconciliation
{
    public class BankConnectionSettingItem
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    public class BankConnectionSettingItemComparer : IEqualityComparer<BankConnectionSettingItem>
    {
        public bool Equals(BankConnectionSettingItem x, BankConnectionSettingItem y)
        {
            return x.ID == y.ID;
        }

        public int GetHashCode(BankConnectionSettingItem obj)
        {
            return obj.ID.GetHashCode();
        }
    }
}
