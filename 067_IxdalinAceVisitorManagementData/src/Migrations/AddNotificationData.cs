/*
 * Adds one fixed-key row to the Notifications table and records the full database model that
 * exists once that row is in place. Up inserts a single row whose key GUID is the same as the
 * HasData seed declared for Notification in BuildTargetModel, and Down deletes that same row by
 * key, so the migration can be undone only while the three literals stay identical.
 * BuildTargetModel lists every entity, column type, key, index, seed row and relationship as they
 * stand after Up. EF Core uses that list as this migration's reference state. It names entities by
 * string, so later edits to the model classes do not change it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
	/// <summary>
	/// Class AddNotificationData.
	/// </summary>
	/// <seealso cref="Microsoft.EntityFrameworkCore.Migrations.Migration" />
	[DbContext(typeof(VMContext))]
	[Migration("20220817072344_AddNotificationData")]
	public class AddNotificationData : Migration
	{
		/// <summary>
		/// Builds up migration.
		/// </summary>
		/// <param name="migrationBuilder">The migration builder.</param>
		protected override void Up(MigrationBuilder migrationBuilder)
		{
			// Column names and values pair by position: five names, five values. Emails,
			// LastSuccessfulSend and TriggerTimes get NULL and IsEnable gets false, the same row
			// that the Notification HasData seed describes, since that seed sets only the key and
			// IsEnable. If the two ever differ, the next migration's diff against this snapshot
			// emits an UpdateData to reconcile them. If a row with this NotificationID already
			// exists, the insert breaks the primary key, the statement fails and the migration is
			// not recorded as applied.
			migrationBuilder.InsertData(
				table: "Notifications",
				columns: new string[] { "NotificationID", "Emails", "IsEnable", "LastSuccessfulSend", "TriggerTimes" },
				values: new object[]
				{
					new Guid("4f1a025c-eddb-4512-82e1-73795cd9fe57"),
					null,
					false,
					null,
					null
				});
		}

		/// <summary>
		/// Reverses Up by removing the seeded row by its key alone, so any edits made to that row
		/// after Up, such as filled-in Emails or TriggerTimes, are discarded with it. A DELETE
		/// whose WHERE clause matches nothing affects zero rows, so a row already removed by hand
		/// leaves nothing for this step to delete.
		/// </summary>
		protected override void Down(MigrationBuilder migrationBuilder)
		{
			// keyValue must be the exact GUID literal used in Up and in the Notification HasData
			// seed. A different value would match no row, and the seeded notification would remain
			// after rollback.
			migrationBuilder
				.DeleteData(
					table: "Notifications",
					keyColumn: "NotificationID",
					keyValue: new Guid("4f1a025c-eddb-4512-82e1-73795cd9fe57"));
		}

		protected override void BuildTargetModel(ModelBuilder modelBuilder)
		{
			#pragma warning disable 612, 618
			// MaxIdentifierLength 128 matches SQL Server's identifier limit, so key, index and
			// foreign-key names that EF Core derives are shortened to fit. The value-generation
			// annotation sets the model-wide SQL Server strategy that applies to generated numeric
			// keys.
			modelBuilder
				.HasAnnotation("ProductVersion", "3.1.11")
				.HasAnnotation("Relational:MaxIdentifierLength", 128)
				.HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

			// Email templates point optionally to one stored File through FileID; the link itself
			// is declared in the relationship pass further down, after every entity type is
			// registered.
			modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.EmailTemplate", b =>
				{
					// A Guid key marked ValueGeneratedOnAdd gets its value from EF Core on the
					// client when an entity is added with Guid.Empty as its key. The
					// uniqueidentifier column carries no database default, so raw SQL inserts must
					// supply the key themselves, as Up does.
					b.Property<Guid>("EmailTemplateID")
						.ValueGeneratedOnAdd()
						.HasColumnType("uniqueidentifier");

					// Every string property in this snapshot without an explicit length maps to
					// nvarchar(max). Such columns hold text of any size but cannot be key columns
					// of an index, which is why the indexed strings below get bounded types
					// instead.
					b.Property<string>("BindCarbonCopy")
						.HasColumnType("nvarchar(max)");

					b.Property<string>("CarbonCopy")
						.HasColumnType("nvarchar(max)");

					// Non-nullable value types such as this int become NOT NULL columns, while
					// nullable ones such as Guid? on FileID become NULL-able. For example, a
					// template row inserted without FileID stores NULL there, but
					// EmailTemplateTypeID must always hold a number.
					b.Property<int>("EmailTemplateTypeID")
						.HasColumnType("int");

					b.Property<Guid?>("FileID")
						.HasColumnType("uniqueidentifier");

					b.Property<string>("Subject")
						.HasColumnType("nvarchar(max)");

					b.HasKey("EmailTemplateID");

					// SQL Server does not index foreign-key columns on its own, so each FK column
					// in this model gets an explicit index like this one, which speeds joins to
					// Files and the checks made when a File row is deleted.
					b.HasIndex("FileID");

					b.ToTable("EmailTemplates");

					// Seeds five templates, one per EmailTemplateTypeID from 0 to 4, each with a
					// fixed GUID and a Subject. Carbon-copy columns and FileID stay NULL. HasData
					// needs explicit key values, and if a later model changes one of these GUIDs,
					// the following migration deletes the old row and inserts a new one instead of
					// updating it.
					b.HasData(
						new
						{
							EmailTemplateID = new Guid("972b28c7-e7a4-4500-9667-c24f6a808123"),
							Subject = "Mobile Access invitation",
							EmailTemplateTypeID = 0
						},
						new
						{
							EmailTemplateID = new Guid("415dcd07-5419-4f83-a8a3-60820f6c9d89"),
							Subject = "Setup Access invitation",
							EmailTemplateTypeID = 1
						},
						new
						{
							EmailTemplateID = new Guid("a7e36c8d-df18-4d4b-b06b-6dd04342df37"),
							Subject = "Visit invitation",
							EmailTemplateTypeID = 2
						},
						new
						{
							EmailTemplateID = new Guid("753bd024-72f8-4551-abe9-2a15081d6fe1"),
							Subject = "Visitor arrival",
							EmailTemplateTypeID = 3
						},
						new
						{
							EmailTemplateID = new Guid("0cda9f4a-5794-41e0-87a5-c32eeb7e27ea"),
							Subject = "Visitor card overdue",
							EmailTemplateTypeID = 4
						});
				});

			// Cards carry no foreign keys of their own. VisitCards refer to them through CardID
			// with cascade delete, set up in the relationship pass.
			modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
				{
					b.Property<Guid>("CardID")
						.ValueGeneratedOnAdd()
						.HasColumnType("uniqueidentifier");

					b.Property<string>("ACECardID")
						.HasColumnType("nvarchar(max)");

					b.Property<string>("CODEDATA")
						.HasColumnType("nvarchar(max)");

					b.Property<string>("CODEDATA2")
						.HasColumnType("nvarchar(max)");

					b.Property<string>("CODEDATA3")
						.HasColumnType("nvarchar(max)");

					b.Property<string>("CODEDATA4")
						.HasColumnType("nvarchar(max)");

					// CardTypeID is a required int, so every card row holds a number here even
					// when none was set in code, where the CLR default 0 is written.
					b.Property<int>("CardTypeID")
						.HasColumnType("int");

					b.Property<string>("MobileEmail")
						.HasColumnType("nvarchar(max)");

					b.Property<string>("MobileInvite")
						.HasColumnType("nvarchar(max)");

					b.Property<string>("Number")
						.HasColumnType("nvarchar(max)");

					b.HasKey("CardID");

					b.ToTable("Cards");
				});

			// Files store raw content bytes together with name, type, size and dates. They are the
			// shared target of several optional links, namely template attachments, visitor
			// photos, visit-card badges and signatures, and of the one required VisitorFile link.
			modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
				{
					b.Property<Guid>("FileID")
						.ValueGeneratedOnAdd()
						.HasColumnType("uniqueidentifier");

					b.Property<string>("Comment")
						.HasColumnType("nvarchar(max)");

					b.Property<string>("ContentType")
						.HasColumnType("nvarchar(max)");

					// CreationDate and ExpirationDate are nullable here, unlike the required
					// CreationDate on LegalDocument, Visit and VisitCard. A file row may exist
					// without either date.
					b.Property<DateTimeOffset?>("CreationDate")
						.HasColumnType("datetimeoffset");

					b.Property<DateTimeOffset?>("ExpirationDate")
						.HasColumnType("datetimeoffset");

					// varbinary(max) holds up to 2 GB per value, so the whole file content is
					// stored in the database row rather than by reference.
					b.Property<byte[]>("FileValue")
						.HasColumnType("varbinary(max)");

					b.Property<Guid?>("LegalDocumentID")
						.HasColumnType("uniqueidentifier");

					b.Property<string>("OriginalName")
						.HasColumnType("nvarchar(max)");

					// Size is a 32-bit int, so the largest value it can record is 2,147,483,647
					// bytes, just under the 2 GB that FileValue can hold.
					b.Property<int>("Size")
						.HasColumnType("int");

					b.HasKey("FileID");

					// Backs the optional File-to-LegalDocument link declared in the relationship
					// pass, so lookups of all files for one legal document can seek instead of
					// scanning Files.
					b.HasIndex("LegalDocumentID");

					b.ToTable("Files");
				});

			// Legal documents keep their own bytes, a type number, a name and a version string. No
			// foreign keys leave this table, and Files can point back to it through
			// LegalDocumentID.
			modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", b =>
				{
					b.Property<Guid>("LegalDocumentID")
						.ValueGeneratedOnAdd()
						.HasColumnType("uniqueidentifier");

					b.Property<DateTimeOffset>("CreationDate")
						.HasColumnType("datetimeoffset");

					b.Property<byte[]>("FileValue")
						.HasColumnType("varbinary(max)");

					// No unique index or constraint in this model ties IsActiveVersion to
					// LegalDocumentTypeID, so the database itself accepts any number of rows of
					// one type with IsActiveVersion set to 1.
					b.Property<bool>("IsActiveVersion")
						.HasColumnType("bit");

					b.Property<int>("LegalDocumentTypeID")
						.HasColumnType("int");

					b.Property<string>("Name")
						.HasColumnType("nvarchar(max)");

					b.Property<string>("VersionNumber")
						.HasColumnType("nvarchar(max)");

					b.HasKey("LegalDocumentID");

					b.ToTable("LegalDocuments");
				});

			// This is the table that Up writes to. Its HasData block at the end of this entity
			// describes the single row that Up inserts.
			modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Notification", b =>
				{
					b.Property<Guid>("NotificationID")
						.ValueGeneratedOnAdd()
						.HasColumnType("uniqueidentifier");

					// Emails is one unbounded string column rather than a child table, so several
					// addresses in one notification share this single value.
					b.Property<string>("Emails")
						.HasColumnType("nvarchar(max)");

					b.Property<bool>("IsEnable")
						.HasColumnType("bit");

					// Nullable datetimeoffset keeps both the instant and its UTC offset. The
					// seeded row starts with NULL here.
					b.Property<DateTimeOffset?>("LastSuccessfulSend")
						.HasColumnType("datetimeoffset");

					b.Property<string>("TriggerTimes")
						.HasColumnType("nvarchar(max)");

					b.HasKey("NotificationID");

					b.ToTable("Notifications");

					// Sets only NotificationID and IsEnable. EF Core therefore treats Emails,
					// LastSuccessfulSend and TriggerTimes as NULL, matching the values array in
					// Up. Both this GUID and the one in Up and Down must change together.
					b.HasData(
						new
						{
							NotificationID = new Guid("4f1a025c-eddb-4512-82e1-73795cd9fe57"),
							IsEnable = false
						});
				});

			// Settings are bare binary values keyed by GUID. The table has no seed rows, indexes
			// or relationships.
			modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Setting", b =>
			{
				b.Property<Guid>("SettingID")
					.ValueGeneratedOnAdd()
					.HasColumnType("uniqueidentifier");

				b.Property<byte[]>("Value")
					.HasColumnType("varbinary(max)");

				b.HasKey("SettingID");

				b.ToTable("Settings");
			});

			// Each VisitCard row links one Visit to one Card, with an optional badge File, an
			// IsActive flag and a layout string. Each of its three foreign-key columns gets its
			// own index.
			modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
			{
				b.Property<Guid>("VisitCardID")
					.ValueGeneratedOnAdd()
					.HasColumnType("uniqueidentifier");

				// BadgeID is nullable, so a visit card can exist without a badge file. The
				// optional link is defined in the relationship pass.
				b.Property<Guid?>("BadgeID")
					.HasColumnType("uniqueidentifier");

				// CardID and VisitID are non-nullable Guids, making both links required. Their
				// cascade delete rules appear in the relationship pass.
				b.Property<Guid>("CardID")
					.HasColumnType("uniqueidentifier");

				b.Property<DateTimeOffset>("CreationDate")
					.HasColumnType("datetimeoffset");

				b.Property<bool>("IsActive")
					.HasColumnType("bit");

				b.Property<string>("Layout")
					.HasColumnType("nvarchar(max)");

				b.Property<Guid>("VisitID")
					.HasColumnType("uniqueidentifier");

				b.HasKey("VisitCardID");

				b.HasIndex("BadgeID");

				b.HasIndex("CardID");

				b.HasIndex("VisitID");

				b.ToTable("VisitCards");
			});

			// Visits hold per-visit host, attendant, schedule, status and audit data. Each belongs
			// to one Visitor through the required VisitorID, and the table has two composite
			// indexes for filtered lookups besides the FK index.
			modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
			{
				b.Property<Guid>("VisitID")
					.ValueGeneratedOnAdd()
					.HasColumnType("uniqueidentifier");

				b.Property<string>("ACEAttendantPersonID")
					.HasColumnType("nvarchar(max)");

				b.Property<string>("ACEHostPersonID")
					.HasColumnType("nvarchar(max)");

				b.Property<bool>("AdvancedAccessNeeded")
					.HasColumnType("bit");

				b.Property<DateTimeOffset?>("Arrival")
					.HasColumnType("datetimeoffset");

				b.Property<DateTimeOffset?>("AssignmentLastCardTime")
					.HasColumnType("datetimeoffset");

				b.Property<string>("AssignmentLastCardUserID")
					.HasColumnType("nvarchar(max)");

				b.Property<string>("AttendantFirstName")
					.HasColumnType("nvarchar(max)");

				b.Property<string>("AttendantLastName")
					.HasColumnType("nvarchar(max)");

				b.Property<string>("Baggage")
					.HasColumnType("nvarchar(max)");

				b.Property<string>("BlacklistReason")
					.HasColumnType("nvarchar(max)");

				// CreationDate is required and is the last key column of the first composite index
				// below, so a date-ordered read within one IsDelete and status combination can
				// follow that index.
				b.Property<DateTimeOffset>("CreationDate")
					.HasColumnType("datetimeoffset");

				b.Property<string>("CreatorUserID")
					.HasColumnType("nvarchar(max)");

				b.Property<DateTimeOffset?>("DeletedDate")
					.HasColumnType("datetimeoffset");

				b.Property<string>("DeletedUserID")
					.HasColumnType("nvarchar(max)");

				b.Property<DateTimeOffset?>("Departure")
					.HasColumnType("datetimeoffset");

				b.Property<DateTimeOffset?>("ExemptBlacklistDate")
					.HasColumnType("datetimeoffset");

				b.Property<string>("ExemptBlacklistedByUserID")
					.HasColumnType("nvarchar(max)");

				b.Property<DateTimeOffset?>("ExpArrival")
					.HasColumnType("datetimeoffset");

				b.Property<DateTimeOffset?>("ExpDeparture")
					.HasColumnType("datetimeoffset");

				b.Property<bool>("ExtOpenTime")
					.HasColumnType("bit");

				b.Property<bool>("HideVisitorHostIndication")
					.HasColumnType("bit");

				b.Property<string>("HostEmail")
					.HasColumnType("nvarchar(max)");

				b.Property<string>("HostFirstName")
					.HasColumnType("nvarchar(max)");

				b.Property<string>("HostLastName")
					.HasColumnType("nvarchar(max)");

				// A nullable bool maps to a NULL-able bit, giving three states: NULL, 0 and 1.
				// IsExemptBlacklist below works the same way, while plain bool columns such as
				// IsDelete allow only 0 or 1.
				b.Property<bool?>("IsCheckInWithoutCard")
					.HasColumnType("bit");

				b.Property<bool>("IsDelete")
					.HasColumnType("bit");

				b.Property<bool?>("IsExemptBlacklist")
					.HasColumnType("bit");

				b.Property<bool>("IsSelfRegister")
					.HasColumnType("bit");

				b.Property<DateTimeOffset?>("LastUpdateStatusApproveTime")
					.HasColumnType("datetimeoffset");

				b.Property<string>("LastUpdateStatusApproveUserID")
					.HasColumnType("nvarchar(max)");

				b.Property<DateTimeOffset?>("LastUpdateStatusInOutTime")
					.HasColumnType("datetimeoffset");

				b.Property<string>("LastUpdateStatusInOutTimeUserID")
					.HasColumnType("nvarchar(max)");

				b.Property<string>("Location")
					.HasColumnType("nvarchar(max)");

				b.Property<bool>("NdaSigned")
					.HasColumnType("bit");

				b.Property<DateTimeOffset?>("NdaSignedExpirationDate")
					.HasColumnType("datetimeoffset");

				b.Property<DateTimeOffset?>("NotedArrival")
					.HasColumnType("datetimeoffset");

				b.Property<DateTimeOffset?>("NotedDeparture")
					.HasColumnType("datetimeoffset");

				b.Property<string>("Notes")
					.HasColumnType("nvarchar(max)");

				b.Property<string>("Reason")
					.HasColumnType("nvarchar(max)");

				b.Property<bool>("SentEmailToHostAboutCheckIn")
					.HasColumnType("bit");

				// StatusApproveID and StatusInOutID are required ints and sit in the first
				// composite index, right after IsDelete.
				b.Property<int>("StatusApproveID")
					.HasColumnType("int");

				b.Property<int>("StatusInOutID")
					.HasColumnType("int");

				b.Property<bool>("TermsOfUseSigned")
					.HasColumnType("bit");

				b.Property<DateTimeOffset?>("TermsOfUseSignedExpirationDate")
					.HasColumnType("datetimeoffset");

				// UpdateDate is required and closes the second composite index, after IsDelete,
				// VisitorID and WasAppliedRetentionPolicy.
				b.Property<DateTimeOffset>("UpdateDate")
					.HasColumnType("datetimeoffset");

				b.Property<string>("VisitorClassID")
					.HasColumnType("nvarchar(max)");

				b.Property<string>("VisitorClassName")
					.HasColumnType("nvarchar(max)");

				b.Property<string>("VisitorHost")
					.HasColumnType("nvarchar(max)");

				b.Property<Guid>("VisitorID")
					.HasColumnType("uniqueidentifier");

				b.Property<bool>("WasAppliedRetentionPolicy")
					.HasColumnType("bit");

				b.Property<int>("WrongFillData")
					.HasColumnType("int");

				b.HasKey("VisitID");

				// Single-column index on the foreign key to Visitors, used when loading one
				// visitor's visits and when cascading a visitor delete.
				b.HasIndex("VisitorID");

				// Key order is IsDelete, StatusInOutID, StatusApproveID, CreationDate, and SQL
				// Server can seek only on a leading prefix of it. For example, a filter on
				// IsDelete = 0 and StatusInOutID = 2 uses the index, but a filter on StatusInOutID
				// alone does not. The SqlServer:Include annotation stores the five listed columns
				// in the index leaf, so a query reading only those needs no lookup into the table.
				b.HasIndex("IsDelete", "StatusInOutID", "StatusApproveID", "CreationDate")
					.HasAnnotation("SqlServer:Include", new[] { "ExpArrival", "ExpDeparture", "VisitorID", "Arrival", "Departure" });

				// Serves reads that filter on IsDelete and VisitorID, optionally narrowed by
				// WasAppliedRetentionPolicy, and that range over or order by UpdateDate in that
				// key order.
				b.HasIndex("IsDelete", "VisitorID", "WasAppliedRetentionPolicy", "UpdateDate");

				b.ToTable("Visits");
			});

			// Visitors hold personal, document, contact and blacklist data. They own Visits and
			// VisitorFiles through cascading links and have an optional photo File.
			modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
			{
				b.Property<Guid>("VisitorID")
					.ValueGeneratedOnAdd()
					.HasColumnType("uniqueidentifier");

				b.Property<string>("ACELockoutID")
					.HasColumnType("nvarchar(max)");

				b.Property<string>("ACEUpdateDate")
					.HasColumnType("nvarchar(max)");

				// nvarchar(450) instead of max, because this column is an index key below. 450
				// characters at 2 bytes each is 900 bytes, which is EF Core's usual bound for
				// indexed strings on SQL Server.
				b.Property<string>("ACEVisitorID")
					.HasColumnType("nvarchar(450)");

				// ActiveVisitID is a plain nullable GUID column. No relationship or index is
				// declared for it in this model, so the database does not check that it names an
				// existing visit.
				b.Property<Guid?>("ActiveVisitID")
					.HasColumnType("uniqueidentifier");

				b.Property<DateTimeOffset?>("BlacklistDate")
					.HasColumnType("datetimeoffset");

				b.Property<string>("BlacklistReason")
					.HasColumnType("nvarchar(max)");

				b.Property<string>("BlacklistedByUserFullName")
					.HasColumnType("nvarchar(max)");

				b.Property<string>("BlacklistedByUserID")
					.HasColumnType("nvarchar(max)");

				b.Property<string>("CarLicenceNumber")
					.HasColumnType("nvarchar(max)");

				b.Property<string>("City")
					.HasColumnType("nvarchar(max)");

				b.Property<string>("CompanyName")
					.HasColumnType("nvarchar(max)");

				b.Property<string>("Country")
					.HasColumnType("nvarchar(max)");

				// DateOfBirth and the two document dates use datetime, not datetimeoffset, so no
				// UTC offset is stored and the time part is rounded to steps of about 3
				// milliseconds.
				b.Property<DateTime?>("DateOfBirth")
					.HasColumnType("datetime");

				b.Property<DateTimeOffset?>("DeletedDate")
					.HasColumnType("datetimeoffset");

				b.Property<string>("DeletedUserID")
					.HasColumnType("nvarchar(max)");

				b.Property<DateTime?>("DocumentDateOfExpiry")
					.HasColumnType("datetime");

				b.Property<DateTime?>("DocumentDateOfIssue")
					.HasColumnType("datetime");

				b.Property<string>("DocumentNumber")
					.HasColumnType("nvarchar(max)");

				b.Property<string>("DocumentOtherName")
					.HasColumnType("nvarchar(max)");

				b.Property<int?>("DocumentTypeID")
					.HasColumnType("int");

				b.Property<string>("Email")
					.HasColumnType("nvarchar(max)");

				b.Property<string>("FirstName")
					.HasColumnType("nvarchar(max)");

				b.Property<int?>("GenderID")
					.HasColumnType("int");

				// IsBlacklist is a required bit. The blacklist date, reason and user columns
				// beside it are nullable and may be empty while it is 0.
				b.Property<bool>("IsBlacklist")
					.HasColumnType("bit");

				b.Property<bool>("IsDelete")
					.HasColumnType("bit");

				b.Property<string>("LastName")
					.HasColumnType("nvarchar(max)");

				b.Property<string>("MaidenName")
					.HasColumnType("nvarchar(max)");

				b.Property<string>("Nationality")
					.HasColumnType("nvarchar(max)");

				b.Property<string>("Notes")
					.HasColumnType("nvarchar(max)");

				b.Property<string>("Patronymic")
					.HasColumnType("nvarchar(max)");

				b.Property<string>("PhoneMobile")
					.HasColumnType("nvarchar(max)");

				// PhotoID is optional. The relationship pass links it to Files without cascade, so
				// a visitor may exist without a photo.
				b.Property<Guid?>("PhotoID")
					.HasColumnType("uniqueidentifier");

				b.Property<string>("StreetHouseNo")
					.HasColumnType("nvarchar(max)");

				b.Property<string>("Title")
					.HasColumnType("nvarchar(max)");

				// UniqueID is bounded to nvarchar(450) for the same reason as ACEVisitorID: the
				// index on IsDelete and UniqueID below needs a bounded key column.
				b.Property<string>("UniqueID")
					.HasColumnType("nvarchar(450)");

				b.Property<string>("ZipCode")
					.HasColumnType("nvarchar(max)");

				b.HasKey("VisitorID");

				b.HasIndex("PhotoID");

				// IsDelete leads both indexes, so a lookup such as IsDelete = 0 with a given
				// ACEVisitorID seeks straight to matching rows, while a lookup on ACEVisitorID
				// without IsDelete cannot seek on this index.
				b.HasIndex("IsDelete", "ACEVisitorID");

				b.HasIndex("IsDelete", "UniqueID");

				b.ToTable("Visitors");
			});

			// Configuration rows are keyed by a Group and Key pair of strings rather than a GUID,
			// and carry a Value and an optional AdditionalValue. This is the only entity in the
			// snapshot with a large seed set.
			modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
				{
					// Key columns must be bounded on SQL Server. At 120 characters each, Group
					// plus Key come to 240 characters, or 480 bytes, within the 900-byte limit for
					// a clustered primary-key index.
					b.Property<string>("Group")
						.HasColumnType("nvarchar(120)")
						.HasMaxLength(120);

					b.Property<string>("Key")
						.HasColumnType("nvarchar(120)")
						.HasMaxLength(120);

					b.Property<string>("AdditionalValue")
						.HasColumnType("nvarchar(max)");

					// Value is unbounded text. Most seed rows hold "0" or "1", numeric ones such
					// as RetentionPeriodDays hold digits as text, and each culture-named key such
					// as de-DE holds a JSON object with value, name and date and time template
					// strings, stored verbatim.
					b.Property<string>("Value")
						.HasColumnType("nvarchar(max)");

					// Group comes before Key in the primary key, so reading all rows of one group,
					// such as every "receptionist" setting, is a range seek on the key.
					b.HasKey("Group", "Key");

					b.ToTable("ConfigurationSystems");

					// Each anonymous object becomes one row. The same Key may recur under
					// different Groups, for example CanAssignmentCard is "1" for receptionist and
					// "0" for host, but a repeated Group and Key pair makes EF Core reject the
					// seed while building the model. A row that leaves out Value or
					// AdditionalValue seeds NULL in that column. Editing any row here makes the
					// next migration emit matching UpdateData, InsertData or DeleteData
					// operations.
					b.HasData(
						new { Group = "general", Key = "ReceptionistFirstSave", Value = "0" },
						new { Group = "receptionist", Key = "CanAssignmentCard", Value = "1" },
						new { Group = "host", Key = "CanAssignmentCard", Value = "0" },
						new { Group = "receptionist", Key = "BlacklistingEnabled", Value = "1" },
						new { Group = "receptionist", Key = "BlacklistingCalloutText", Value = "1" },
						new { Group = "receptionist", Key = "BlacklistingExemptCalloutText", Value = "1" },
						new { Group = "receptionist", Key = "BlacklistingBlacklistedBy", Value = "1" },
						new { Group = "receptionist", Key = "BlacklistingCanRemove", Value = "1" },
						new { Group = "receptionist", Key = "BlacklistingCanExempt", Value = "1" },
						new { Group = "receptionist", Key = "BlacklistingReasonEnabled", Value = "1", AdditionalValue = "1" },
						new { Group = "receptionist", Key = "BlacklistingReasonDialogEnabled", Value = "1" },
						new { Group = "receptionist", Key = "BlacklistingReasonDialogHintText", Value = "1" },
						new { Group = "receptionist", Key = "BlacklistingReasonDialogLableText", Value = "1" },
						new { Group = "receptionist", Key = "BlacklistingReasonDialogModaleText", Value = "1" },
						new { Group = "receptionist", Key = "BlacklistingReasonDialogTextField", Value = "1" },
						new { Group = "receptionist", Key = "BlacklistingSuccessDialogEnabled", Value = "1" },
						new { Group = "receptionist", Key = "BlacklistingSuccessDialogModaleText", Value = "1" },
						new { Group = "receptionist", Key = "BlacklistingWarningDialogEnabled", Value = "1" },
						new { Group = "receptionist", Key = "BlacklistingWarningDialogModaleText", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataDeleteSuccessDialogEnabled", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataDeleteSuccessDialogModaleText", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataDeleteWarningDialogEnabled", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataDeleteWarningDialogModaleText", Value = "1" },
						new { Group = "general", Key = "IxdalinSupergraphic", Value = "1" },
						new { Group = "general", Key = "IxdalinLogo", Value = "1" },
						new { Group = "general", Key = "RetentionPeriodDays", Value = "365" },
						new { Group = "general", Key = "DefaultDocumentExpPeriodDays", Value = "365" },
						new { Group = "general", Key = "DefaultDocumentWarningPeriodDays", Value = "30" },
						new { Group = "general", Key = "BuildingCapacity", Value = "100" },
						new { Group = "general", Key = "DocumentUploadMode", Value = "1" },
						new { Group = "general", Key = "ar-EG", Value = "{\"value\": \"0\", \"name\": \"Arabic (Egypt)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"hh:mm a\"}}" },
						new { Group = "general", Key = "de-DE", Value = "{\"value\": \"1\", \"name\": \"German (Germany)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
						new { Group = "general", Key = "en-US", Value = "{\"value\":\"1\", \"name\":\"English (United States)\",\"templates\": {\"dateTemplate\":\"MM/dd/yyyy\",\"timeTemplate\":\"hh:mm a\"}}" },
						new { Group = "general", Key = "es-AR", Value = "{\"value\": \"0\", \"name\": \"Spanish (Argentina)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm a\"}}" },
						new { Group = "general", Key = "fr-FR", Value = "{\"value\": \"0\", \"name\": \"French (France)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm a\"}}" },
						new { Group = "general", Key = "hu-HU", Value = "{\"value\": \"0\", \"name\": \"Hungarian (Hungary)\", \"templates\": {\"dateTemplate\": \"yyyy. MM. dd.\", \"timeTemplate\": \"HH:mm\"}}" },
						new { Group = "general", Key = "ja-JP", Value = "{\"value\": \"0\", \"name\": \"Japanese (Japan)\", \"templates\": {\"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}" },
						new { Group = "general", Key = "nl-NL", Value = "{\"value\": \"0\", \"name\": \"Dutch (Netherlands)\", \"templates\": {\"dateTemplate\": \"dd-MM-yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
						new { Group = "general", Key = "pl-PL", Value = "{\"value\": \"0\", \"name\": \"Polish (Poland)\", \"templates\": {\"dateTemplate\": \"yyyy-MM-dd\", \"timeTemplate\": \"HH:mm\"}}" },
						new { Group = "general", Key = "pt-BR", Value = "{\"value\": \"0\", \"name\": \"Portuguese (Brazil)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
						new { Group = "general", Key = "ro-RO", Value = "{\"value\": \"0\", \"name\": \"Romanian (Romania)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
						new { Group = "general", Key = "ru-RU", Value = "{\"value\": \"0\", \"name\": \"Russian (Russia)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
						new { Group = "general", Key = "tr-TR", Value = "{\"value\": \"0\", \"name\": \"Turkish (Turkey)\", \"templates\": { \"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
						new { Group = "general", Key = "zh-CN", Value = "{\"value\": \"0\", \"name\": \"Chinese (Simplified, China)\", \"templates\": { \"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}" },
						new { Group = "general", Key = "zh-TW", Value = "{\"value\": \"0\", \"name\": \"Chinese (Traditional, Taiwan)\", \"templates\": { \"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}" },
						new { Group = "general", Key = "SmtpServer", Value = "1", AdditionalValue = ""},
						new { Group = "general", Key = "SmtpPort", Value = "1", AdditionalValue = "465"},
						new { Group = "general", Key = "SmtpSecureConnectionType", Value = "2"},
						new { Group = "general", Key = "SmtpUsername", Value = ""},
						new { Group = "general", Key = "SmtpSender", Value = ""},
						new { Group = "general", Key = "SmtpPassword" },
						new { Group = "general", Key = "EmailTemplateOptions", Value = ""},
						new { Group = "general", Key = "EmailTemplateSubject", Value = "1", AdditionalValue =""},
						new { Group = "general", Key = "EmailTemplateCarbonCopy", Value = ""},
						new { Group = "general", Key = "EmailTemplateBindCarbonCopy", Value = ""},
						new { Group = "general", Key = "EmailTemplateAttachCalendar", Value = "0" },
						new { Group = "receptionist", Key = "PersonalDataPhoto", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataUploadPhoto", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataCapturePhoto", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataIdentityDocumentArea", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataIdentityDocumentAreaHeader", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataScanDocument", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataDocument", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataDocumentNumber", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataNationality", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataDateOfIssue", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataDateOfExpiry", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataGeneralInformationArea", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataGeneralInformationAreaHeader", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataTitle", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataGender", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataVisitorId", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataFirstName", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataLastName", Value = "1", AdditionalValue = "1" },
						new { Group = "receptionist", Key = "PersonalDataPatronymic", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataCompany", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataDateOfBirth", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataLicensePlateNumber", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataStreetAndNumber", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataZipCode", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataCity", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataCountry", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataPhoneNumber", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataEmail", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataNotes", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataDocumentArea", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataDocumentAreaHeader", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataNdaSigned", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataOtherDocsSigned", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataTermsOfUseSigned", Value = "1" },
						new { Group = "receptionist", Key = "PersonalDataVisitorPassArea", Value = "0" },
						new { Group = "receptionist", Key = "PersonalDataVisitorBadgeArea", Value = "0" },
						new { Group = "receptionist", Key = "VisitCurrentVisitArea", Value = "1" },
						new { Group = "receptionist", Key = "VisitCurrentVisitAreaHeader", Value = "1" },
						new { Group = "receptionist", Key = "VisitAccessProfile", Value = "1", AdditionalValue = "1" },
						new { Group = "receptionist", Key = "VisitHost", Value = "1" },
						new { Group = "receptionist", Key = "VisitExpectedArrival", Value = "1" },
						new { Group = "receptionist", Key = "VisitExpectedDeparture", Value = "1" },
						new { Group = "receptionist", Key = "VisitNotedArrival", Value = "0" },
						new { Group = "receptionist", Key = "VisitNotedDeparture", Value = "0" },
						new { Group = "receptionist", Key = "VisitLocation", Value = "1" },
						new { Group = "receptionist", Key = "VisitBaggage", Value = "1" },
						new { Group = "receptionist", Key = "VisitReason", Value = "1" },
						new { Group = "receptionist", Key = "VisitExtendedDoorOpeningTimes", Value = "1" },
						new { Group = "receptionist", Key = "VisitAttendant", Value = "1" },
						new { Group = "receptionist", Key = "VisitArrival", Value = "1" },
						new { Group = "receptionist", Key = "VisitDeparture", Value = "1" },
						new { Group = "receptionist", Key = "VisitNotes", Value = "1" },
						new { Group = "receptionist", Key = "VisitVisitorCardsArea", Value = "1" },
						new { Group = "receptionist", Key = "VisitVisitorCardsAreaHeader", Value = "1" },
						new { Group = "receptionist", Key = "VisitCheckInWithoutCard", Value = "0" },
						new { Group = "receptionist", Key = "VisitShowAllVisits", Value = "1" },
						new { Group = "receptionist", Key = "VisitShowListedCards", Value = "1" },
						new { Group = "receptionist", Key = "VisitSentEmailToVisitor", Value = "0" },
						new { Group = "receptionist", Key = "VisitSentEmailToHostAboutCheckIn", Value = "0" },
						new { Group = "host", Key = "PersonalDataPhoto", Value = "1" },
						new { Group = "host", Key = "PersonalDataUploadPhoto", Value = "1" },
						new { Group = "host", Key = "PersonalDataCapturePhoto", Value = "0" },
						new { Group = "host", Key = "PersonalDataIdentityDocumentArea", Value = "1" },
						new { Group = "host", Key = "PersonalDataIdentityDocumentAreaHeader", Value = "1" },
						new { Group = "host", Key = "PersonalDataScanDocument", Value = "0" },
						new { Group = "host", Key = "PersonalDataDocument", Value = "1" },
						new { Group = "host", Key = "PersonalDataDocumentNumber", Value = "1" },
						new { Group = "host", Key = "PersonalDataNationality", Value = "1" },
						new { Group = "host", Key = "PersonalDataDateOfIssue", Value = "1" },
						new { Group = "host", Key = "PersonalDataDateOfExpiry", Value = "1" },
						new { Group = "host", Key = "PersonalDataGeneralInformationArea", Value = "1" },
						new { Group = "host", Key = "PersonalDataGeneralInformationAreaHeader", Value = "1" },
						new { Group = "host", Key = "PersonalDataTitle", Value = "1" },
						new { Group = "host", Key = "PersonalDataGender", Value = "1" },
						new { Group = "host", Key = "PersonalDataVisitorId", Value = "1" },
						new { Group = "host", Key = "PersonalDataFirstName", Value = "1" },
						new { Group = "host", Key = "PersonalDataLastName", Value = "1", AdditionalValue = "1" },
						new { Group = "host", Key = "PersonalDataPatronymic", Value = "1" },
						new { Group = "host", Key = "PersonalDataCompany", Value = "1" },
						new { Group = "host", Key = "PersonalDataDateOfBirth", Value = "1" },
						new { Group = "host", Key = "PersonalDataLicensePlateNumber", Value = "1" },
						new { Group = "host", Key = "PersonalDataStreetAndNumber", Value = "1" },
						new { Group = "host", Key = "PersonalDataZipCode", Value = "1" },
						new { Group = "host", Key = "PersonalDataCity", Value = "1" },
						new { Group = "host", Key = "PersonalDataCountry", Value = "1" },
						new { Group = "host", Key = "PersonalDataPhoneNumber", Value = "1" },
						new { Group = "host", Key = "PersonalDataEmail", Value = "1" },
						new { Group = "host", Key = "PersonalDataNotes", Value = "1" },
						new { Group = "host", Key = "PersonalDataDocumentArea", Value = "0" },
						new { Group = "host", Key = "PersonalDataDocumentAreaHeader", Value = "0" },
						new { Group = "host", Key = "PersonalDataNdaSigned", Value = "0" },
						new { Group = "host", Key = "PersonalDataOtherDocsSigned", Value = "0" },
						new { Group = "host", Key = "PersonalDataTermsOfUseSigned", Value = "0" },
						new { Group = "host", Key = "VisitCurrentVisitArea", Value = "1" },
						new { Group = "host", Key = "VisitCurrentVisitAreaHeader", Value = "1" },
						new { Group = "host", Key = "VisitAccessProfile", Value = "1", AdditionalValue = "1" },
						new { Group = "host", Key = "VisitHost", Value = "1" },
						new { Group = "host", Key = "VisitExpectedArrival", Value = "1" },
						new { Group = "host", Key = "VisitExpectedDeparture", Value = "1" },
						new { Group = "host", Key = "VisitNotedArrival", Value = "0" },
						new { Group = "host", Key = "VisitNotedDeparture", Value = "0" },
						new { Group = "host", Key = "VisitLocation", Value = "1" },
						new { Group = "host", Key = "VisitBaggage", Value = "1" },
						new { Group = "host", Key = "VisitReason", Value = "1" },
						new { Group = "host", Key = "VisitExtendedDoorOpeningTimes", Value = "1" },
						new { Group = "host", Key = "VisitSentEmailToVisitor", Value = "0" },
						new { Group = "host", Key = "VisitSentEmailToHostAboutCheckIn", Value = "0" },
						new { Group = "host", Key = "HostDashboard", Value = "1" },
						new { Group = "host", Key = "HostPreRegistrationWithVisitorId", Value = "1" },
						new { Group = "host", Key = "HostPreRegistrationWithoutVisitorId", Value = "1" },
						new { Group = "visitor", Key = "VisitorAdvAuthDialogEnabled", Value = "1" },
						new { Group = "visitor", Key = "VisitorAdvAuthEnabled", Value = "1" },
						new { Group = "visitor", Key = "VisitorAdvAuthQuestion", Value = "1" },
						new { Group = "visitor", Key = "VisitorAdvAuthNoteTitle", Value = "0" },
						new { Group = "visitor", Key = "VisitorAdvAuthNoteHelpText", Value = "0" },
						new { Group = "visitor", Key = "VisitorScanOptionEnabled", Value = "1" },
						new { Group = "visitor", Key = "VisitorScanOptionTitle", Value = "1" },
						new { Group = "visitor", Key = "VisitorScanOptionScanBtnHelpText", Value = "1" },
						new { Group = "visitor", Key = "VisitorScanOptionManualEnterHelpText", Value = "1" },
						new { Group = "visitor", Key = "VisitorCheckInCounterEnabled", Value = "1" },
						new { Group = "visitor", Key = "VisitorCheckInCounterInfo", Value = "1" },
						new { Group = "visitor", Key = "VisitorCheckInEnabled", Value = "1" },
						new { Group = "visitor", Key = "VisitorCheckInHeader", Value = "1" },
						new { Group = "visitor", Key = "VisitorCheckInSelfEnabled", Value = "1" },
						new { Group = "visitor", Key = "VisitorCheckInSelfInfo", Value = "1" },
						new { Group = "visitor", Key = "VisitorGoodbyeEnabled", Value = "1" },
						new { Group = "visitor", Key = "VisitorGoodbyeCallout", Value = "1" },
						new { Group = "visitor", Key = "VisitorGoodbyeBadgeReception", Value = "1" },
						new { Group = "visitor", Key = "VisitorGoodbyeGoodDay", Value = "1" },
						new { Group = "visitor", Key = "VisitorGoodbyeInfo", Value = "1" },
						new { Group = "visitor", Key = "VisitorGoodbye", Value = "1" },
						new { Group = "visitor", Key = "VisitorGoodbyePrintoutReception", Value = "1" },
						new { Group = "visitor", Key = "VisitorReceptionAdvAuthCallout", Value = "1" },
						new { Group = "visitor", Key = "VisitorReceptionAdvAuthEnabled", Value = "1", AdditionalValue = "1" },
						new { Group = "visitor", Key = "VisitorReceptionAdvAuthInfo", Value = "1" },
						new { Group = "visitor", Key = "VisitorReceptionBlacklistEnabled", Value = "1", AdditionalValue = "1" },
						new { Group = "visitor", Key = "VisitorReceptionBlacklistCallout", Value = "1" },
						new { Group = "visitor", Key = "VisitorReceptionBlacklistInfo", Value = "1" },
						new { Group = "visitor", Key = "VisitorReceptionVisitorEnabled", Value = "1", AdditionalValue = "1" },
						new { Group = "visitor", Key = "VisitorReceptionCheckInCallout", Value = "1" },
						new { Group = "visitor", Key = "VisitorReceptionCheckInInfo", Value = "1" },
						new { Group = "visitor", Key = "VisitorReceptionEnabled", Value = "1" },
						new { Group = "visitor", Key = "VisitorCapturePhotoEnabled", Value = "1" },
						new { Group = "visitor", Key = "VisitorCapturePhotoHeader", Value = "1" },
						new { Group = "visitor", Key = "VisitorCapturePhotoNextButtonHover", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataCapturePhoto", Value = "1" },
						new { Group = "visitor", Key = "VisitorNDAEnabled", Value = "1" },
						new { Group = "visitor", Key = "VisitorNDADialogEnabled", Value = "1" },
						new { Group = "visitor", Key = "VisitorNDAHeaderHelp", Value = "1" },
						new { Group = "visitor", Key = "VisitorNDAHeader", Value = "1" },
						new { Group = "visitor", Key = "VisitorNDANextButtonHover", Value = "1" },
						new { Group = "visitor", Key = "VisitorNDANoteHelpText", Value = "1" },
						new { Group = "visitor", Key = "VisitorNDANoteTitle", Value = "1" },
						new { Group = "visitor", Key = "VisitorNDASigningHeaderHelp", Value = "1" },
						new { Group = "visitor", Key = "VisitorNDAHeaderLink", Value = "1" },
						new { Group = "visitor", Key = "VisitorNDASignature", Value = "1" },
						new { Group = "visitor", Key = "VisitorNDAUseSignaturePad", Value = "1" },
						new { Group = "visitor", Key = "VisitorRegistrationWithVisitorId", Value = "1" },
						new { Group = "visitor", Key = "VisitorRegistrationWithoutVisitorId", Value = "1" },
						new { Group = "visitor", Key = "VisitorWelcome", Value = "1" },
						new { Group = "visitor", Key = "VisitorEnterYourVisitorId", Value = "1" },
						new { Group = "visitor", Key = "VisitorNeedHelp", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataIdentityDocumentArea", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataIdentityDocumentAreaHeader", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataScanDocument", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataDocument", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataDocumentNumber", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataAcceptTermsOfUse", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataNationality", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataDateOfIssue", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataDateOfExpiry", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataGeneralInformationArea", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataGeneralInformationAreaHeader", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataTitle", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataGender", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataVisitorId", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataFirstName", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataLastName", Value = "1", AdditionalValue = "1" },
						new { Group = "visitor", Key = "PersonalDataPatronymic", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataCompany", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataDateOfBirth", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataLicensePlateNumber", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataStreetAndNumber", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataZipCode", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataCity", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataCountry", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataContactInformationArea", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataContactInformationAreaHeader", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataPhoneNumber", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataEmail", Value = "1" },
						new { Group = "visitor", Key = "VisitCurrentVisitArea", Value = "1" },
						new { Group = "visitor", Key = "VisitCurrentVisitAreaHeader", Value = "1" },
						new { Group = "visitor", Key = "VisitReason", Value = "1" },
						new { Group = "visitor", Key = "VisitBaggage", Value = "1" },
						new { Group = "visitor", Key = "VisitExpectedDeparture", Value = "1" },
						new { Group = "visitor", Key = "VisitAccessProfile", Value = "1" },
						new { Group = "visitor", Key = "PersonalDataDocumentArea", Value = "1" },
						new { Group = "visitor", Key = "VisitVisitorHost", Value = "0" },
						new { Group = "general", Key = "Yptokey_BackendConnectionEnabled", Value = "0" },
						new { Group = "general", Key = "Yptokey_Account", Value = "1", AdditionalValue = "" },
						new { Group = "general", Key = "Yptokey_Password", Value = "1", AdditionalValue = "" },
						new { Group = "general", Key = "Yptokey_ServerPassword", Value = "1", AdditionalValue = "" },
						new { Group = "general", Key = "Yptokey_SDKbackend", Value = "1", AdditionalValue = "" },
						new { Group = "general", Key = "Yptokey_CompanyName", Value = "1", AdditionalValue = "" },
						new { Group = "general", Key = "Yptokey_RegServerAddress", Value = "1", AdditionalValue = "" },
						new { Group = "general", Key = "Yptokey_DelegatorAddress", Value = "1", AdditionalValue = "" },
						new { Group = "general", Key = "Yptokey_OrgSmartContractAddress", Value = "1", AdditionalValue = "" },
						new { Group = "general", Key = "Ixdalin_BackendUrl", Value = "1", AdditionalValue = "" },
						new { Group = "general", Key = "Ixdalin_BackendConnectionEnabled", Value = "0" },
						new { Group = "general", Key = "MA_Ixdalin_Installer_companyName", Value = "1" },
						new { Group = "general", Key = "MA_Ixdalin_Installer_firstName", Value = "1" },
						new { Group = "general", Key = "MA_Ixdalin_Installer_lastName", Value = "1" },
						new { Group = "general", Key = "MA_Ixdalin_Installer_email", Value = "1" },
						new { Group = "general", Key = "MA_Ixdalin_Installer_phoneNumber", Value = "1" },
						new { Group = "general", Key = "MA_Ixdalin_Installer_notes", Value = "1" },
						new { Group = "general", Key = "MA_Yptokey_Installer_companyName", Value = "1" },
						new { Group = "general", Key = "MA_Yptokey_Installer_firstName", Value = "1" },
						new { Group = "general", Key = "MA_Yptokey_Installer_lastName", Value = "1" },
						new { Group = "general", Key = "MA_Yptokey_Installer_email", Value = "1" },
						new { Group = "general", Key = "MA_Yptokey_Installer_phoneNumber", Value = "1" },
						new { Group = "general", Key = "MA_Yptokey_Installer_notes", Value = "1" }
						);
				});

			// Per-language texts keyed by Group, Key and Language, with an IsEnabled flag. This
			// table has no seed rows in this snapshot.
			modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystemText", b =>
				{
					b.Property<string>("Group")
						.HasColumnType("nvarchar(120)")
						.HasMaxLength(120);

					b.Property<string>("Key")
						.HasColumnType("nvarchar(120)")
						.HasMaxLength(120);

					// Language is capped at 50 characters, so the three key columns total 120 +
					// 120 + 50 = 290 characters, or 580 bytes.
					b.Property<string>("Language")
						.HasColumnType("nvarchar(50)")
						.HasMaxLength(50);

					b.Property<bool>("IsEnabled")
						.HasColumnType("bit");

					b.Property<string>("Value")
						.HasColumnType("nvarchar(max)");

					b.HasKey("Group", "Key", "Language");

					b.ToTable("ConfigurationSystemTexts");
				});

			// Same shape as ConfigurationSystem with PersonID added to the key, so each person can
			// hold one row per Group and Key pair. Three bounded key columns give 360 characters,
			// or 720 bytes.
			modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystem", b =>
				{
					b.Property<string>("Group")
						.HasColumnType("nvarchar(120)")
						.HasMaxLength(120);

					b.Property<string>("Key")
						.HasColumnType("nvarchar(120)")
						.HasMaxLength(120);

					b.Property<string>("PersonID")
						.HasColumnType("nvarchar(120)")
						.HasMaxLength(120);

					b.Property<string>("AdditionalValue")
						.HasColumnType("nvarchar(max)");

					b.Property<string>("Value")
						.HasColumnType("nvarchar(max)");

					b.HasKey("Group", "Key", "PersonID");

					b.ToTable("PreviewConfigurationSystems");
				});

			// Combines the per-language and per-person keys. Four bounded key columns give 120 +
			// 120 + 50 + 120 = 410 characters, or 820 bytes, still under the 900-byte key limit.
			modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystemText", b =>
				{
					b.Property<string>("Group")
						.HasColumnType("nvarchar(120)")
						.HasMaxLength(120);

					b.Property<string>("Key")
						.HasColumnType("nvarchar(120)")
						.HasMaxLength(120);

					b.Property<string>("Language")
						.HasColumnType("nvarchar(50)")
						.HasMaxLength(50);

					b.Property<string>("PersonID")
						.HasColumnType("nvarchar(120)")
						.HasMaxLength(120);

					b.Property<bool>("IsEnabled")
						.HasColumnType("bit");

					b.Property<string>("Value")
						.HasColumnType("nvarchar(max)");

					// Key order is Group, Key, Language, PersonID, so all rows for one group and
					// key can be read by a leading-prefix seek regardless of language or person.
					b.HasKey("Group", "Key", "Language", "PersonID");

					b.ToTable("PreviewConfigurationSystemTexts");
				});

			// VisitorFiles link a required File to both a Visit and a Visitor, with an optional
			// signature File and a type number. Each of the four foreign-key columns gets its own
			// index.
			modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
				{
					b.Property<Guid>("VisitorFileID")
						.ValueGeneratedOnAdd()
						.HasColumnType("uniqueidentifier");

					b.Property<Guid>("FileID")
						.HasColumnType("uniqueidentifier");

					// SignatureID is the only optional link here. FileID, VisitID and VisitorID
					// are non-nullable and must each name an existing row.
					b.Property<Guid?>("SignatureID")
						.HasColumnType("uniqueidentifier");

					b.Property<Guid>("VisitID")
						.HasColumnType("uniqueidentifier");

					b.Property<int>("VisitorFileTypeID")
						.HasColumnType("int");

					b.Property<Guid>("VisitorID")
						.HasColumnType("uniqueidentifier");

					b.HasKey("VisitorFileID");

					b.HasIndex("FileID");

					b.HasIndex("SignatureID");

					b.HasIndex("VisitID");

					b.HasIndex("VisitorID");

					b.ToTable("VisitorFiles");
				});

			// Relationships are declared in this second pass, after every entity type has been
			// registered above, so each string name passed to HasOne resolves to a known type. An
			// optional link with no OnDelete, like this one, uses EF Core's ClientSetNull default:
			// the database foreign key takes no action on delete, and EF Core nulls FileID only on
			// templates it is tracking.
			modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.EmailTemplate", b =>
				{
					b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
						.WithMany()
						.HasForeignKey("FileID");
				});

			// Optional link from File to LegalDocument. Deleting a legal document that untracked
			// files still reference is refused by the database, because this foreign key does not
			// cascade.
			modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
				{
					b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", "LegalDocument")
						.WithMany()
						.HasForeignKey("LegalDocumentID");
				});

			modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
			{
				// Required and cascading: deleting a Visitor row deletes all its Visits.
				// WithMany("Visits") names the collection navigation on Visitor that holds them.
				b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
					.WithMany("Visits")
					.HasForeignKey("VisitorID")
					.OnDelete(DeleteBehavior.Cascade)
					.IsRequired();
			});

			modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
			{
				// Optional badge link with no inverse collection on File. It uses the
				// ClientSetNull default rather than cascade.
				b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
					.WithMany()
					.HasForeignKey("BadgeID");

				// Deleting a Card deletes every VisitCard that uses it. WithMany("VisitCards")
				// names the collection on Card.
				b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Card", "Card")
					.WithMany("VisitCards")
					.HasForeignKey("CardID")
					.OnDelete(DeleteBehavior.Cascade)
					.IsRequired();

				// Cascade here chains with the Visitor-to-Visit cascade. For example, deleting one
				// visitor with two visits, each holding three visit cards, removes the two visits
				// and all six visit cards.
				b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
					.WithMany("VisitCards")
					.HasForeignKey("VisitID")
					.OnDelete(DeleteBehavior.Cascade)
					.IsRequired();
			});

			modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
			{
				// Optional photo link from Visitor to File with no inverse navigation. Deleting a
				// photo file that is still referenced is refused by the database unless EF Core
				// has nulled PhotoID on tracked visitors first.
				b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
					.WithMany()
					.HasForeignKey("PhotoID");
			});

			modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
				{
					// File has two relationships to VisitorFile. This one pairs with the
					// VisitorFiles collection on File and cascades, while Signature below uses
					// WithMany() with no inverse, and that difference keeps the two links apart.
					b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
						.WithMany("VisitorFiles")
						.HasForeignKey("FileID")
						.OnDelete(DeleteBehavior.Cascade)
						.IsRequired();

					// Optional signature link without cascade. Removing a signature file that is
					// still referenced fails in the database unless the dependents were nulled
					// first.
					b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Signature")
						.WithMany()
						.HasForeignKey("SignatureID");

					// Cascades from Visit with no collection on Visit, so a deleted visit takes
					// its VisitorFiles along even though Visit exposes no navigation to them.
					b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
						.WithMany()
						.HasForeignKey("VisitID")
						.OnDelete(DeleteBehavior.Cascade)
						.IsRequired();

					// Also cascades from Visitor, so one VisitorFile row can be removed either
					// through its Visitor directly or through its Visit when that Visit is
					// deleted.
					b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
						.WithMany("VisitorFiles")
						.HasForeignKey("VisitorID")
						.OnDelete(DeleteBehavior.Cascade)
						.IsRequired();
				});
#pragma warning restore 612, 618
		}
	}
}
