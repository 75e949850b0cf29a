/*
 * Mutable contact person with name, title and contact details. Creditor, Debtor and Party each
 * create an empty one and fill in its properties later.
 */
namespace Obbenix.Core.Migration.Model.Parties
{
    public class Person
    {
        /// <summary>
        /// Sets every field to an empty string, not null, so a freshly created Person has no null
        /// fields.
        /// </summary>
        public Person()
            : this(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// Parameters are positional and lastName comes third, after middleName, even though the
        /// assignments below set it later. Callers must follow the parameter order, not the
        /// property order.
        /// </summary>
        public Person(string firstName,
                      string middleName,
                      string lastName,
                      string titleSuffix,
                      string title,
                      string jobTitle,
                      string telephone,
                      string mobile,
                      string email,
                      string salutation)
        {
            FirstName = firstName;
            MiddleName = middleName;
            TitleSuffix = titleSuffix;
            Title = title;
            LastName = lastName;
            JobTitle = jobTitle;
            Telephone = telephone;
            Mobile = mobile;
            Email = email;
            Salutation = salutation;
        }

        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string TitleSuffix { get; set; }
        public string Title { get; set; }
        public string JobTitle { get; set; }
        public string Telephone { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string Salutation { get; set; }
    }
}
