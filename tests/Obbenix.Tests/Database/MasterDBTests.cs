using System;
using System.Linq;
using JalraRex.MasterDB;
using Obbenix.Tests.SqlServer;
using Xunit;

namespace Obbenix.Tests.Database
{
	/// <summary>Stammdatenbank des Servers (009 MasterDBContext, EF6) auf dem SQL-Server-Stand-in.</summary>
	public class MasterDBTests : IClassFixture<SqlStandInFixture>
	{
		readonly SqlStandInFixture server;
		public MasterDBTests(SqlStandInFixture server) { this.server = server; }

		void UseNewMasterDB(string name)
		{
			MasterDBContext.ConnectionString = $"Data Source=127.0.0.1,{server.Port};Initial Catalog={name};User ID=sa;Password=sa;Pooling=false";
			MasterDBContextFactory.CreateDatabase();
		}

		[Fact]
		public void LicenseDataIsKeptOnceAndReadBack()
		{
			UseNewMasterDB("MasterLicense");
			var service = new LicenseDataService();
			var first = service.GetLicenseDataFactory().CreateLicenseData();
			first.Data = new byte[] { 1, 2, 3 };
			service.SaveLicenseData(first);
			var second = service.GetLicenseDataFactory().CreateLicenseData();
			second.Data = new byte[] { 4, 5 };
			service.SaveLicenseData(second);

			var read = service.GetLicenseData();
			Assert.Equal(second.Id, read.Id);
			Assert.Equal(new byte[] { 4, 5 }, read.Data);
		}

		static UserAccount User(string login, string group)
		{
			var user = new UserAccount { login = login, name = login, userGroupName = group, salt = new byte[16], passHash = "-", loginTime = new DateTime(2020, 1, 1), syncTime = new DateTime(2020, 1, 1) };
			foreach (var p in typeof(UserAccount).GetProperties().Where(p => p.PropertyType == typeof(string) && p.CanWrite && p.GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.Schema.NotMappedAttribute), true).Length == 0))
				if (string.IsNullOrEmpty((string)p.GetValue(user)))
					p.SetValue(user, "-");
			return user;
		}

		[Fact]
		public void UserIsReadWithItsGroupAndAUserOfAnUnknownGroupIsRefused()
		{
			UseNewMasterDB("MasterUsers");
			using (MasterDBContext db = MasterDBContext.Create())
			{
				db.UserGroup.Add(new UserGroup { name = "Administrator", description = "-", sar = "-", syncTime = new DateTime(2020, 1, 1) });
				db.UserAccount.Add(User("TopUser", "Administrator"));
				db.SaveChanges();
			}
			using (MasterDBContext db = MasterDBContext.Create())
			{
				UserAccount user = db.UserAccount.Include(nameof(UserAccount.UserGroup)).Single(u => u.login == "TopUser");
				Assert.True(user.IsAdmin);
				Assert.Equal("Administrator", user.UserGroup.name);

				db.UserAccount.Add(User("Fremd", "Niemand"));
				Assert.ThrowsAny<Exception>(() => db.SaveChanges());
			}
			using (MasterDBContext db = MasterDBContext.Create())
				Assert.Equal(1, db.UserAccount.Count());
		}
	}
}
