/*
 * Switches a flag inside the JSON stored for fourteen locale rows of the ConfigurationSystems
 * table, and records the full data model as it stands once that switch is applied. Each locale row
 * is keyed by Group "general" plus a culture code. Its Value column holds one JSON object with a
 * "value" field of "1" or "0", a display name, and date and time templates. Up rewrites each of
 * those objects with "value" set to "1", and Down rewrites the same objects with "value" set to
 * "0". BuildTargetModel describes the tables, keys and seed rows that EF Core treats as current
 * after Up; the de-DE and en-US rows are written by neither direction.
 */
namespace Ixdalin.Ace.CredentialManagement.Data.Migrations;

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

/// <summary>
/// The DbContext attribute ties this migration to CMContext, so the tools and the migrator only
/// apply it for that context. The Migration attribute gives the id that is written to the EF
/// migrations history table once Up has run. Migrations are applied in the sorted order of their
/// ids, so the numeric prefix decides where this one runs relative to the others.
/// </summary>
[DbContext(typeof(CMContext))]
[Migration("20240418070315_EnableAllLanguagesByDefault")]
public class EnableAllLanguagesByDefault : Migration
{
	/// <inheritdoc />
	protected override void Up(MigrationBuilder migrationBuilder)
	{
		// Each UpdateData call becomes one UPDATE on ConfigurationSystems that matches the single
		// row whose Group and Key equal the given pair, which is the table's composite primary key
		// (see HasKey below). It overwrites the whole Value column and does not merge JSON. The
		// name and templates are therefore written again along with "value" and must be repeated
		// exactly, or the row's other fields change too. If no row has this pair, nothing is
		// inserted and the statement changes zero rows. Example: ("general", "ar-EG") ends up with
		// "value" "1" and its 12-hour time template kept.
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "ar-EG" }, column: "Value", value: "{\"value\": \"1\", \"name\": \"Arabic (Egypt)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"hh:mm a\"}}");
		// Same shape as the ar-EG call; only the key, name and templates differ, and "value" is
		// again "1".
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "es-AR" }, column: "Value", value: "{\"value\": \"1\", \"name\": \"Spanish (Argentina)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}");
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "fr-FR" }, column: "Value", value: "{\"value\": \"1\", \"name\": \"French (France)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}");
		// The Hungarian date template keeps its inner spaces and trailing period as part of the
		// pattern, so it is copied verbatim rather than normalised.
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "hu-HU" }, column: "Value", value: "{\"value\": \"1\", \"name\": \"Hungarian (Hungary)\", \"templates\": {\"dateTemplate\": \"yyyy. MM. dd.\", \"timeTemplate\": \"HH:mm\"}}");
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "ja-JP" }, column: "Value", value: "{\"value\": \"1\", \"name\": \"Japanese (Japan)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}");
		// The Dutch date pattern uses hyphens, unlike the slashes of most other rows; the string
		// still matches the nl-NL seed row below.
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "nl-NL" }, column: "Value", value: "{\"value\": \"1\", \"name\": \"Dutch (Netherlands)\", \"templates\": {\"dateTemplate\": \"dd-MM-yyyy\", \"timeTemplate\": \"HH:mm\"}}");
		// The Polish date pattern puts the year first; it is stored exactly as in the seed data.
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "pl-PL" }, column: "Value", value: "{\"value\": \"1\", \"name\": \"Polish (Poland)\", \"templates\": {\"dateTemplate\": \"yyyy-MM-dd\", \"timeTemplate\": \"HH:mm\"}}");
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "pt-BR" }, column: "Value", value: "{\"value\": \"1\", \"name\": \"Portuguese (Brazil)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}");
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "ro-RO" }, column: "Value", value: "{\"value\": \"1\", \"name\": \"Romanian (Romania)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}");
		// ru-RU comes after ro-RO here, but in the seed list the order is reversed; order is
		// irrelevant because each call targets its row by key.
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "ru-RU" }, column: "Value", value: "{\"value\": \"1\", \"name\": \"Russian (Russia)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}");
		// From tr-TR on, the JSON has a space after the opening brace of "templates". A JSON
		// parser ignores this, but a plain text comparison of Value would not, and the string
		// matches the tr-TR seed row character for character.
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "tr-TR" }, column: "Value", value: "{\"value\": \"1\", \"name\": \"Turkish (Turkey)\", \"templates\": { \"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}");
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "uk-UA" }, column: "Value", value: "{\"value\": \"1\", \"name\": \"Ukrainian (Ukraine)\", \"templates\": { \"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}");
		// zh-CN and zh-TW are separate keys, so Simplified and Traditional Chinese each keep their
		// own row and their own flag.
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "zh-CN" }, column: "Value", value: "{\"value\": \"1\", \"name\": \"Chinese (Simplified, China)\", \"templates\": { \"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}");
		// This is the last of the fourteen keys. de-DE and en-US are not listed, so their Value is
		// left exactly as it was.
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "zh-TW" }, column: "Value", value: "{\"value\": \"1\", \"name\": \"Chinese (Traditional, Taiwan)\", \"templates\": { \"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}");
	}

	/// <inheritdoc />
	protected override void Down(MigrationBuilder migrationBuilder)
	{
		// Down mirrors Up row by row: the same fourteen keys, names and templates, with "value"
		// set to "0". It writes the fixed "0" rather than restoring what each row held before Up,
		// so after Down all fourteen rows read "0", whatever their state was before the migration.
		// de-DE and en-US are again not written.
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "ar-EG" }, column: "Value", value: "{\"value\": \"0\", \"name\": \"Arabic (Egypt)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"hh:mm a\"}}");
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "es-AR" }, column: "Value", value: "{\"value\": \"0\", \"name\": \"Spanish (Argentina)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}");
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "fr-FR" }, column: "Value", value: "{\"value\": \"0\", \"name\": \"French (France)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}");
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "hu-HU" }, column: "Value", value: "{\"value\": \"0\", \"name\": \"Hungarian (Hungary)\", \"templates\": {\"dateTemplate\": \"yyyy. MM. dd.\", \"timeTemplate\": \"HH:mm\"}}");
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "ja-JP" }, column: "Value", value: "{\"value\": \"0\", \"name\": \"Japanese (Japan)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}");
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "nl-NL" }, column: "Value", value: "{\"value\": \"0\", \"name\": \"Dutch (Netherlands)\", \"templates\": {\"dateTemplate\": \"dd-MM-yyyy\", \"timeTemplate\": \"HH:mm\"}}");
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "pl-PL" }, column: "Value", value: "{\"value\": \"0\", \"name\": \"Polish (Poland)\", \"templates\": {\"dateTemplate\": \"yyyy-MM-dd\", \"timeTemplate\": \"HH:mm\"}}");
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "pt-BR" }, column: "Value", value: "{\"value\": \"0\", \"name\": \"Portuguese (Brazil)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}");
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "ro-RO" }, column: "Value", value: "{\"value\": \"0\", \"name\": \"Romanian (Romania)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}");
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "ru-RU" }, column: "Value", value: "{\"value\": \"0\", \"name\": \"Russian (Russia)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}");
		// The same spacing as in Up is kept for tr-TR through zh-TW, so Up followed by Down
		// changes only the "value" character in each of these rows.
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "tr-TR" }, column: "Value", value: "{\"value\": \"0\", \"name\": \"Turkish (Turkey)\", \"templates\": { \"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}");
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "uk-UA" }, column: "Value", value: "{\"value\": \"0\", \"name\": \"Ukrainian (Ukraine)\", \"templates\": { \"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}");
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "zh-CN" }, column: "Value", value: "{\"value\": \"0\", \"name\": \"Chinese (Simplified, China)\", \"templates\": { \"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}");
		// After this call, Down has issued fourteen updates, exactly matching the fourteen in Up.
		migrationBuilder.UpdateData("ConfigurationSystems", keyColumns: new string[2] { "Group", "Key" }, keyValues: new object[2] { "general", "zh-TW" }, column: "Value", value: "{\"value\": \"0\", \"name\": \"Chinese (Traditional, Taiwan)\", \"templates\": { \"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}");
	}

	/// <inheritdoc />
	protected override void BuildTargetModel(ModelBuilder modelBuilder)
	{
#pragma warning disable 612, 618
		modelBuilder
			.HasAnnotation("ProductVersion", "8.0.3")
			.HasAnnotation("Relational:MaxIdentifierLength", 128);

		// This makes identity the default value-generation strategy for integer key columns. None
		// of the keys declared below is an integer, so it only sets the model default.
		SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

		// ConfigurationSystem is a key/value store in which Group partitions the keys. It holds
		// plain settings such as "365" and the locale JSON objects that Up and Down rewrite.
		modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.ConfigurationSystem", b =>
		{
			// Group and Key are limited to 120 characters and stored as nvarchar(120) because
			// together they form the primary key. SQL Server cannot use an nvarchar(max) column in
			// an index key.
			b.Property<string>("Group")
				.HasMaxLength(120)
				.HasColumnType("nvarchar(120)");

			b.Property<string>("Key")
				.HasMaxLength(120)
				.HasColumnType("nvarchar(120)");

			// AdditionalValue is nullable and is set only by some seed rows. Every row that omits
			// it is seeded with null; for example, SmtpPort is seeded with Value "1" and
			// AdditionalValue "465".
			b.Property<string>("AdditionalValue")
				.HasColumnType("nvarchar(max)");

			// Value has no length cap, so it can hold both short flags and the full locale JSON
			// objects.
			b.Property<string>("Value")
				.HasColumnType("nvarchar(max)");

			// This composite key is the same Group/Key pair that every UpdateData call in Up and
			// Down matches on. Two seed rows with the same pair would be rejected when the model
			// is built.
			b.HasKey("Group", "Key");

			// The table name here must equal the name passed to UpdateData, or those updates would
			// target a different table.
			b.ToTable("ConfigurationSystems");

			// Seed rows are anonymous objects whose property names must match the properties
			// declared above, and every row supplies both Group and Key. The locale rows already
			// carry "value" "1", which matches what Up writes, and de-DE and en-US are also seeded
			// with "1". Rows are identified by key, not position, so their order in this list has
			// no effect.
			b.HasData(
					new
					{
						Group = "operator",
						Key = "CanAssignmentCard",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "BlacklistingEnabled",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "BlacklistingCalloutText",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "BlacklistingBlacklistedBy",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "BlacklistingCanRemove",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "BlacklistingReasonEnabled",
						Value = "1",
						AdditionalValue = "1"
					},
					new
					{
						Group = "operator",
						Key = "BlacklistingReasonDialogEnabled",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "BlacklistingReasonDialogHintText",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "BlacklistingReasonDialogLableText",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "BlacklistingReasonDialogModaleText",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "BlacklistingReasonDialogTextField",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "BlacklistingSuccessDialogEnabled",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "BlacklistingSuccessDialogModaleText",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "BlacklistingWarningDialogEnabled",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "BlacklistingWarningDialogModaleText",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PinLocksManage",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonDeleteSuccessDialogEnabled",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonDeleteSuccessDialogModaleText",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonDeleteWarningDialogEnabled",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonDeleteWarningDialogModaleText",
						Value = "1"
					},
					new
					{
						Group = "general",
						Key = "IxdalinSupergraphic",
						Value = "1"
					},
					new
					{
						Group = "general",
						Key = "IxdalinLogo",
						Value = "1"
					},
					new
					{
						Group = "general",
						Key = "RetentionPeriodDays",
						Value = "365"
					},
					new
					{
						Group = "general",
						Key = "DefaultDocumentExpPeriodDays",
						Value = "365"
					},
					new
					{
						Group = "general",
						Key = "DefaultDocumentWarningPeriodDays",
						Value = "30"
					},
					new
					{
						Group = "general",
						Key = "BuildingCapacity",
						Value = "100"
					},
					new
					{
						Group = "general",
						Key = "DocumentUploadMode",
						Value = "1"
					},
					new
					{
						Group = "general",
						Key = "ar-EG",
						Value = "{\"value\": \"1\", \"name\": \"Arabic (Egypt)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"hh:mm a\"}}"
					},
					new
					{
						Group = "general",
						Key = "de-DE",
						Value = "{\"value\": \"1\", \"name\": \"German (Germany)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"
					},
					new
					{
						Group = "general",
						Key = "en-US",
						Value = "{\"value\":\"1\", \"name\":\"English (United States)\",\"templates\": {\"dateTemplate\":\"MM/dd/yyyy\",\"timeTemplate\":\"hh:mm a\"}}"
					},
					new
					{
						Group = "general",
						Key = "es-AR",
						Value = "{\"value\": \"1\", \"name\": \"Spanish (Argentina)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}"
					},
					new
					{
						Group = "general",
						Key = "fr-FR",
						Value = "{\"value\": \"1\", \"name\": \"French (France)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}"
					},
					new
					{
						Group = "general",
						Key = "hu-HU",
						Value = "{\"value\": \"1\", \"name\": \"Hungarian (Hungary)\", \"templates\": {\"dateTemplate\": \"yyyy. MM. dd.\", \"timeTemplate\": \"HH:mm\"}}"
					},
					new
					{
						Group = "general",
						Key = "ja-JP",
						Value = "{\"value\": \"1\", \"name\": \"Japanese (Japan)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}"
					},
					new
					{
						Group = "general",
						Key = "nl-NL",
						Value = "{\"value\": \"1\", \"name\": \"Dutch (Netherlands)\", \"templates\": {\"dateTemplate\": \"dd-MM-yyyy\", \"timeTemplate\": \"HH:mm\"}}"
					},
					new
					{
						Group = "general",
						Key = "pl-PL",
						Value = "{\"value\": \"1\", \"name\": \"Polish (Poland)\", \"templates\": {\"dateTemplate\": \"yyyy-MM-dd\", \"timeTemplate\": \"HH:mm\"}}"
					},
					new
					{
						Group = "general",
						Key = "pt-BR",
						Value = "{\"value\": \"1\", \"name\": \"Portuguese (Brazil)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}"
					},
					new
					{
						Group = "general",
						Key = "ru-RU",
						Value = "{\"value\": \"1\", \"name\": \"Russian (Russia)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"
					},
					new
					{
						Group = "general",
						Key = "ro-RO",
						Value = "{\"value\": \"1\", \"name\": \"Romanian (Romania)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}"
					},
					new
					{
						Group = "general",
						Key = "tr-TR",
						Value = "{\"value\": \"1\", \"name\": \"Turkish (Turkey)\", \"templates\": { \"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"
					},
					new
					{
						Group = "general",
						Key = "zh-CN",
						Value = "{\"value\": \"1\", \"name\": \"Chinese (Simplified, China)\", \"templates\": { \"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}"
					},
					new
					{
						Group = "general",
						Key = "zh-TW",
						Value = "{\"value\": \"1\", \"name\": \"Chinese (Traditional, Taiwan)\", \"templates\": { \"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}"
					},
					new
					{
						Group = "general",
						Key = "uk-UA",
						Value = "{\"value\": \"1\", \"name\": \"Ukrainian (Ukraine)\", \"templates\": { \"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"
					},
					new
					{
						Group = "general",
						Key = "SmtpServer",
						Value = "1",
						AdditionalValue = ""
					},
					new
					{
						Group = "general",
						Key = "SmtpPort",
						Value = "1",
						AdditionalValue = "465"
					},
					new
					{
						Group = "general",
						Key = "SmtpSecureConnectionType",
						Value = "2"
					},
					new
					{
						Group = "general",
						Key = "SmtpUsername",
						Value = ""
					},
					new
					{
						Group = "general",
						Key = "SmtpSender",
						Value = ""
					},
					new
					{
						Group = "general",
						Key = "SmtpPassword",
						Value = ""
					},
					new
					{
						Group = "general",
						Key = "EmailTemplateOptions",
						Value = ""
					},
					new
					{
						Group = "general",
						Key = "EmailTemplateSubject",
						Value = "1",
						AdditionalValue = ""
					},
					new
					{
						Group = "general",
						Key = "EmailTemplateCarbonCopy",
						Value = ""
					},
					new
					{
						Group = "general",
						Key = "EmailTemplateBindCarbonCopy",
						Value = ""
					},
					new
					{
						Group = "general",
						Key = "Ixdalin_BackendUrl",
						Value = "1",
						AdditionalValue = ""
					},
					new
					{
						Group = "general",
						Key = "Ixdalin_FrontChannelUrl",
						Value = "1",
						AdditionalValue = ""
					},
					new
					{
						Group = "general",
						Key = "Ixdalin_BackendConnectionEnabled",
						Value = "0"
					},
					new
					{
						Group = "operator",
						Key = "PersonEmail",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonDepartment",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonPosition",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonCompany",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonPersNo",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonUploadPhoto",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonDateOfBirth",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonGender",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonTitle",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonLicensePlateNumber",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonPhoneNumber",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonCountry",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonCity",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonStreetAndNumber",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonZipCode",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonPatronymic",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonFirstName",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonLastName",
						Value = "1",
						AdditionalValue = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonClass",
						Value = "1",
						AdditionalValue = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonNotes",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonGeneralInformationArea",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonGeneralInformationAreaHeader",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonCompanyDetailsArea",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonCompanyDetailsAreaHeader",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonPhoto",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonCapturePhoto",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonPin",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonCardsArea",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonCardsAreaHeader",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonAuthArea",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonAuthAreaHeader",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonAuthFrom",
						Value = "1"
					},
					new
					{
						Group = "operator",
						Key = "PersonAuthUntil",
						Value = "1"
					},
					new
					{
						Group = "general",
						Key = "MA_Ixdalin_Installer_companyName",
						Value = "1"
					},
					new
					{
						Group = "general",
						Key = "MA_Ixdalin_Installer_firstName",
						Value = "1"
					},
					new
					{
						Group = "general",
						Key = "MA_Ixdalin_Installer_lastName",
						Value = "1"
					},
					new
					{
						Group = "general",
						Key = "MA_Ixdalin_Installer_email",
						Value = "1"
					},
					new
					{
						Group = "general",
						Key = "MA_Ixdalin_Installer_phoneNumber",
						Value = "1"
					},
					new
					{
						Group = "general",
						Key = "MA_Ixdalin_Installer_notes",
						Value = "1"
					});
		});

		// ConfigurationSystemText reuses Group and Key and adds Language. It has no seed rows and
		// no relationship to ConfigurationSystems in this model.
		modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.ConfigurationSystemText", b =>
		{
			b.Property<string>("Group")
				.HasMaxLength(120)
				.HasColumnType("nvarchar(120)");

			b.Property<string>("Key")
				.HasMaxLength(120)
				.HasColumnType("nvarchar(120)");

			// Language is part of the primary key, so it is bounded at nvarchar(50) for the same
			// indexing reason as Group and Key.
			b.Property<string>("Language")
				.HasMaxLength(50)
				.HasColumnType("nvarchar(50)");

			// IsEnabled is a non-nullable bool mapped to bit, so every row must store true or
			// false and never null.
			b.Property<bool>("IsEnabled")
				.HasColumnType("bit");

			b.Property<string>("Value")
				.HasColumnType("nvarchar(max)");

			// With this three-part key, one Group/Key pair can have one row per Language, each
			// with its own Value and IsEnabled. A second row for the same three values would
			// violate the key.
			b.HasKey("Group", "Key", "Language");

			// No foreign key is declared here, so nothing in the model requires a matching
			// Group/Key row in ConfigurationSystems.
			b.ToTable("ConfigurationSystemTexts");
		});

		// EmailTemplate stores subject and copy-recipient fields for a template type, and can
		// optionally point at a stored File.
		modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.EmailTemplate", b =>
		{
			// For a Guid key with ValueGeneratedOnAdd, EF supplies a new value when an entity is
			// added with the key left at Guid.Empty. The seed rows below give fixed Guids instead,
			// so seeding always produces the same keys.
			b.Property<Guid>("EmailTemplateID")
				.ValueGeneratedOnAdd()
				.HasColumnType("uniqueidentifier");

			b.Property<string>("BindCarbonCopy")
				.HasColumnType("nvarchar(max)");

			b.Property<string>("CarbonCopy")
				.HasColumnType("nvarchar(max)");

			// EmailTemplateTypeID is a non-nullable int. The seed rows use 0 and 1 to tell the two
			// templates apart.
			b.Property<int>("EmailTemplateTypeID")
				.HasColumnType("int");

			// FileID is a nullable Guid, which makes the link to File optional. Both seeded
			// templates omit it and are stored with null.
			b.Property<Guid?>("FileID")
				.HasColumnType("uniqueidentifier");

			b.Property<string>("Subject")
				.HasColumnType("nvarchar(max)");

			b.HasKey("EmailTemplateID");

			// This index on FileID supports lookups through the relationship declared at the end
			// of the method.
			b.HasIndex("FileID");

			b.ToTable("EmailTemplates");

			// There are two seed rows, one per type id, and each gives only its key, type and
			// subject. CarbonCopy, BindCarbonCopy and FileID stay null.
			b.HasData(
					new
					{
						EmailTemplateID = new Guid("dc1bbf4e-57c6-4913-9df1-344579a37a2a"),
						EmailTemplateTypeID = 0,
						Subject = "Invite cardholder"
					},
					new
					{
						EmailTemplateID = new Guid("f55a0f2d-30cf-4946-8ddd-2894519979bd"),
						EmailTemplateTypeID = 1,
						Subject = "Invite installer"
					});
		});

		// File keeps a file's bytes in the same row as its metadata: name, content type, comment,
		// size and dates.
		modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.File", b =>
		{
			b.Property<Guid>("FileID")
				.ValueGeneratedOnAdd()
				.HasColumnType("uniqueidentifier");

			b.Property<string>("Comment")
				.HasColumnType("nvarchar(max)");

			b.Property<string>("ContentType")
				.HasColumnType("nvarchar(max)");

			// CreationDate and ExpirationDate are nullable datetimeoffset columns, so each value
			// keeps its UTC offset and may be absent.
			b.Property<DateTimeOffset?>("CreationDate")
				.HasColumnType("datetimeoffset");

			b.Property<DateTimeOffset?>("ExpirationDate")
				.HasColumnType("datetimeoffset");

			// FileValue is varbinary(max), so the whole file content is loaded whenever this
			// column is read.
			b.Property<byte[]>("FileValue")
				.HasColumnType("varbinary(max)");

			b.Property<string>("OriginalName")
				.HasColumnType("nvarchar(max)");

			// Size is a non-nullable int that is stored separately from FileValue. The model does
			// not tie it to the actual byte length.
			b.Property<int>("Size")
				.HasColumnType("int");

			b.HasKey("FileID");

			b.ToTable("Files");
		});

		// MobileAccessInvite keeps one email and invite link per card id, and has no relationships
		// in this model.
		modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.MobileAccessInvite", b =>
		{
			// CardId is nvarchar(450) rather than max because it is the primary key. 450
			// characters fit SQL Server's 900-byte index key limit, and this is EF's default size
			// for string keys on SQL Server.
			b.Property<string>("CardId")
				.HasColumnType("nvarchar(450)");

			b.Property<string>("Email")
				.HasColumnType("nvarchar(max)");

			b.Property<string>("InviteLink")
				.HasColumnType("nvarchar(max)");

			b.HasKey("CardId");

			b.ToTable("MobileAccessInvites");
		});

		// Setting holds one opaque binary value per Guid key, with no other columns.
		modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Setting", b =>
		{
			b.Property<Guid>("SettingID")
				.ValueGeneratedOnAdd()
				.HasColumnType("uniqueidentifier");

			// Value is stored as raw bytes, and this model says nothing about their format.
			b.Property<byte[]>("Value")
				.HasColumnType("varbinary(max)");

			b.HasKey("SettingID");

			b.ToTable("Settings");
		});

		// Relationships are configured in a second block for EmailTemplate, after every entity
		// type has been declared. EF merges this block into the same entity type instead of
		// creating a new one.
		modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.EmailTemplate", b =>
		{
			// Each EmailTemplate refers to at most one File, and many templates may share a File;
			// WithMany() with no argument means File has no collection pointing back. Because
			// FileID is nullable, the relationship is optional.
			b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.File", "File")
				.WithMany()
				.HasForeignKey("FileID");

			// This marks the File property as the navigation for the relationship above, so the
			// template's File can be loaded through it.
			b.Navigation("File");
		});
#pragma warning restore 612, 618
	}
}
