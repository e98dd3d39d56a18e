/*
 * Adds language entries to the configuration table and moves stored texts from two-letter language
 * codes to culture codes, and Down undoes both. Up inserts thirteen rows into ConfigurationSystems
 * under group "general", one per culture name. Each row's Value holds a JSON object with a "value"
 * field, a display name and date and time format templates. Up then rewrites the Language column
 * of ConfigurationSystemTexts and PreviewConfigurationSystemTexts for five codes. Down first
 * reverses those renames and then deletes the thirteen rows by their (Group, Key) key.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class AddLanguageConfiguration : Migration
    {
        /// <summary>
        /// Each insert relies on the (Group, Key) primary key of ConfigurationSystems. Applying
        /// this to a database that already holds a row such as ("general", "en-US") therefore fails
        /// with a key violation.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Columns are given as Group, Key, AdditionalValue, Value, and every row passes null
            // for AdditionalValue. The five cultures whose JSON "value" is "1" here are de-DE,
            // en-US, pl-PL, pt-BR and ru-RU. These are exactly the codes the updates below rename
            // texts to.
            migrationBuilder.InsertData("ConfigurationSystems",
            new[] { "Group", "Key", "AdditionalValue", "Value" },
            new object[,]
            {
                {
                    "general", "ar-EG", null,
                    "{\"value\": \"0\", \"name\": \"Arabic (Egypt)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"hh:mm a\"}}"
                },
                {
                    "general", "de-DE", null,
                    "{\"value\": \"1\", \"name\": \"German (Germany)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                },
                {
                    "general", "en-US", null,
                    "{\"value\":\"1\", \"name\":\"English (United States)\",\"templates\": {\"dateTemplate\":\"M/d/yyyy\",\"timeTemplate\":\"hh:mm a\"}}"
                },
                {
                    "general", "es-AR", null,
                    "{\"value\": \"0\", \"name\": \"Spanish (Argentina)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"hh:mm a\"}}"
                },
                {
                    "general", "fr-FR", null,
                    "{\"value\": \"0\", \"name\": \"French (France)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"hh:mm a\"}}"
                },
                {
                    "general", "hu-HU", null,
                    "{\"value\": \"0\", \"name\": \"Hungarian (Hungary)\", \"templates\": {\"dateTemplate\": \"yyyy. MM. dd.\", \"timeTemplate\": \"HH:mm\"}}"
                },
                {
                    "general", "nl-NL", null,
                    "{\"value\": \"0\", \"name\": \"Dutch (Netherlands)\", \"templates\": {\"dateTemplate\": \"d-M-yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                },
                {
                    "general", "pl-PL", null,
                    "{\"value\": \"1\", \"name\": \"Polish (Poland)\", \"templates\": {\"dateTemplate\": \"yyyy-MM-dd\", \"timeTemplate\": \"HH:mm\"}}"
                },
                {
                    "general", "pt-BR", null,
                    "{\"value\": \"1\", \"name\": \"Portuguese (Brazil)\", \"templates\": {\"dateTemplate\": \"d/M/yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                },
                {
                    "general", "ru-RU", null,
                    "{\"value\": \"1\", \"name\": \"Russian (Russia)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                },
                {
                    "general", "tr-TR", null,
                    "{\"value\": \"0\", \"name\": \"Turkish (Turkey)\", \"templates\": { \"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                },
                {
                    "general", "zh-CN", null,
                    "{\"value\": \"0\", \"name\": \"Chinese (Simplified, China)\", \"templates\": { \"dateTemplate\": \"yyyy/M/d\", \"timeTemplate\": \"HH:mm\"}}"
                },
                {
                    "general", "zh-TW", null,
                    "{\"value\": \"0\", \"name\": \"Chinese (Traditional, Taiwan)\", \"templates\": { \"dateTemplate\": \"yyyy/M/d\", \"timeTemplate\": \"HH:mm\"}}"
                }
            });

            // Language is part of the key (Group, Key, Language), so each update rewrites key
            // values. If one group and key already has both an 'en' and an 'en-US' text, the
            // update fails with a duplicate key. Codes other than these five, for example 'fr',
            // are left unchanged.
            migrationBuilder.Sql("UPDATE ConfigurationSystemTexts SET Language = 'de-DE' WHERE Language='de'");
            migrationBuilder.Sql("UPDATE ConfigurationSystemTexts SET Language = 'en-US' WHERE Language='en'");
            migrationBuilder.Sql("UPDATE ConfigurationSystemTexts SET Language = 'pl-PL' WHERE Language='pl'");
            migrationBuilder.Sql("UPDATE ConfigurationSystemTexts SET Language = 'pt-BR' WHERE Language='pt'");
            migrationBuilder.Sql("UPDATE ConfigurationSystemTexts SET Language = 'ru-RU' WHERE Language='ru'");

            // The preview table gets the same five renames. Its key adds PersonID, so a clash
            // needs the same Group, Key and PersonID under both codes.
            migrationBuilder.Sql("UPDATE PreviewConfigurationSystemTexts SET Language = 'de-DE' WHERE Language='de'");
            migrationBuilder.Sql("UPDATE PreviewConfigurationSystemTexts SET Language = 'en-US' WHERE Language='en'");
            migrationBuilder.Sql("UPDATE PreviewConfigurationSystemTexts SET Language = 'pl-PL' WHERE Language='pl'");
            migrationBuilder.Sql("UPDATE PreviewConfigurationSystemTexts SET Language = 'pt-BR' WHERE Language='pt'");
            migrationBuilder.Sql("UPDATE PreviewConfigurationSystemTexts SET Language = 'ru-RU' WHERE Language='ru'");
        }

        /// <summary>
        /// Runs when the migration is reverted, restoring the two-letter codes before removing the
        /// language rows.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Every row with 'de-DE' becomes 'de', not only the rows Up renamed but also texts
            // saved under 'de-DE' after Up ran. The same duplicate-key failure applies if both
            // forms exist for one key.
            migrationBuilder.Sql("UPDATE ConfigurationSystemTexts SET Language = 'de' WHERE Language='de-DE'");
            migrationBuilder.Sql("UPDATE ConfigurationSystemTexts SET Language = 'en' WHERE Language='en-US'");
            migrationBuilder.Sql("UPDATE ConfigurationSystemTexts SET Language = 'pl' WHERE Language='pl-PL'");
            migrationBuilder.Sql("UPDATE ConfigurationSystemTexts SET Language = 'pt' WHERE Language='pt-BR'");
            migrationBuilder.Sql("UPDATE ConfigurationSystemTexts SET Language = 'ru' WHERE Language='ru-RU'");

            // The preview texts are mapped back the same way, with PersonID also taking part in
            // any key clash.
            migrationBuilder.Sql("UPDATE PreviewConfigurationSystemTexts SET Language = 'de' WHERE Language='de-DE'");
            migrationBuilder.Sql("UPDATE PreviewConfigurationSystemTexts SET Language = 'en' WHERE Language='en-US'");
            migrationBuilder.Sql("UPDATE PreviewConfigurationSystemTexts SET Language = 'pl' WHERE Language='pl-PL'");
            migrationBuilder.Sql("UPDATE PreviewConfigurationSystemTexts SET Language = 'pt' WHERE Language='pt-BR'");
            migrationBuilder.Sql("UPDATE PreviewConfigurationSystemTexts SET Language = 'ru' WHERE Language='ru-RU'");

            // Only Group and Key are given, because together they identify one row.
            // AdditionalValue and Value need no match.
            migrationBuilder.DeleteData("ConfigurationSystems",
                new[] { "Group", "Key" },
                new object[] { "general", "ar-EG" });
            migrationBuilder.DeleteData("ConfigurationSystems",
                new[] { "Group", "Key" },
                new object[] { "general", "de-DE" });
            migrationBuilder.DeleteData("ConfigurationSystems",
                new[] { "Group", "Key" },
                new object[] { "general", "en-US" });
            migrationBuilder.DeleteData("ConfigurationSystems",
                new[] { "Group", "Key" },
                new object[] { "general", "es-AR" });
            migrationBuilder.DeleteData("ConfigurationSystems",
                new[] { "Group", "Key" },
                new object[] { "general", "fr-FR" });
            migrationBuilder.DeleteData("ConfigurationSystems",
                new[] { "Group", "Key" },
                new object[] { "general", "hu-HU" });
            migrationBuilder.DeleteData("ConfigurationSystems",
                new[] { "Group", "Key" },
                new object[] { "general", "nl-NL" });
            migrationBuilder.DeleteData("ConfigurationSystems",
                new[] { "Group", "Key" },
                new object[] { "general", "pl-PL" });
            migrationBuilder.DeleteData("ConfigurationSystems",
                new[] { "Group", "Key" },
                new object[] { "general", "pt-BR" });
            migrationBuilder.DeleteData("ConfigurationSystems",
                new[] { "Group", "Key" },
                new object[] { "general", "ru-RU" });
            migrationBuilder.DeleteData("ConfigurationSystems",
                new[] { "Group", "Key" },
                new object[] { "general", "tr-TR" });
            migrationBuilder.DeleteData("ConfigurationSystems",
                new[] { "Group", "Key" },
                new object[] { "general", "zh-TW" });
            // These thirteen deletes cover the same culture keys that Up inserted, with zh-TW
            // removed before zh-CN.
            migrationBuilder.DeleteData("ConfigurationSystems",
                new[] { "Group", "Key" },
                new object[] { "general", "zh-CN" });
        }
    }
}
