/*
 * Combinable relation roles as bit flags; Unknown is -1, which sets every bit.
 */
using System;
 
namespace Powerlifter
{

	[Flags]
	public enum RelationType : int
	{
		Unknown = -1,
		None = 0,
		CompanyAgent = 1,
		Contact = 2,
		Customer = 4,
		Employee = 8,
		Supplier = 16,
		Owner = 32,
		Chief = 64,
		Member = 128,
		Referee = 256,
		VicePresident = 512,
		Official = 1024
	}

}
