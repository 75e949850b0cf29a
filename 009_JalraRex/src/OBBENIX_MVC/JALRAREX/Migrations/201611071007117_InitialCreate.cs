using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
namespace JalraRex.Migrations
{
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class InitialCreate : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(InitialCreate));
        
        string IMigrationMetadata.Id
        {
            get { return "201611071007117_InitialCreate"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            CreateTable(
                "dbo.UserAccount",
                c => new
                    {
                        login = c.String(nullable: false, maxLength: 30),
                        password = c.String(nullable: false, maxLength: 30),
                        hash = c.Int(nullable: false),
                        isActive = c.Boolean(nullable: false),
                        isAdmin = c.Boolean(nullable: false),
                        isAuth = c.Boolean(nullable: false),
                        mayRead = c.Boolean(nullable: false),
                        mayWrite = c.Boolean(nullable: false),
                        mayControl = c.Boolean(nullable: false),
                        userGroupName = c.String(maxLength: 20),
                        FirstName = c.String(nullable: false, maxLength: 40),
                        eMail = c.String(nullable: false, maxLength: 256),
                        Title = c.String(nullable: false, maxLength: 60),
                        Company = c.String(nullable: false, maxLength: 256),
                        Notes = c.String(nullable: false),
                        Gender = c.String(nullable: false, maxLength: 36),
                        AddrStreet = c.String(nullable: false, maxLength: 22),
                        AddrCity = c.String(nullable: false, maxLength: 22),
                        AddrZip = c.String(nullable: false, maxLength: 30),
                        AddrState = c.String(nullable: false, maxLength: 60),
                        AddrCountry = c.String(nullable: false, maxLength: 60),
                        PhoneWork = c.String(nullable: false, maxLength: 60),
                        PhoneMobile = c.String(nullable: false, maxLength: 24),
                        PhoneFax = c.String(nullable: false, maxLength: 24),
                        Photo = c.String(nullable: false, maxLength: 64),
                        LastLogin = c.DateTime(nullable: false),
                        LastModify = c.DateTime(nullable: false),
                        sessionID = c.String(nullable: false),
                        signature = c.Binary(nullable: false, maxLength: 20),
                        PhotoData = c.Binary(),
                    })
                .PrimaryKey(t => t.login)
                .ForeignKey("dbo.UserGroup", t => t.userGroupName)
                .Index(t => t.userGroupName);
            
            CreateTable(
                "dbo.UserGroup",
                c => new
                    {
                        name = c.String(nullable: false, maxLength: 20),
                        @default = c.Boolean(nullable: false),
                        anson = c.String(nullable: false, maxLength: 128),
                        rest = c.String(nullable: false),
                        LastModify = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.name);
            
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.UserAccount", "userGroupName", "dbo.UserGroup");
            DropIndex("dbo.UserAccount", new[] { "userGroupName" });
            DropTable("dbo.UserGroup");
            DropTable("dbo.UserAccount");
        }
    }
}
