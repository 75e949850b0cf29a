/*
 * Role bit flags that combine; All sets all three bits, value 7.
 */
namespace IxtaVik
{
	using System;
	[Flags]
	public enum TzPersonRoleFilterEnum
	{
		None = 0,
		PartyPerson = 1,
		DebtorPerson = 2,
		CreditorPerson = 4,
		All = PartyPerson | DebtorPerson | CreditorPerson
	}
}
