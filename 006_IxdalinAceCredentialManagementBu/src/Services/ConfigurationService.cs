/*
 * Reads and writes the application's configuration through the injected CMContext: key/value
 * settings per group, localized text overrides, active legal document versions and JSON-serialized
 * settings. Reads start from the stored rows. When a person ID is given, they overlay that
 * person's preview rows so edits can be seen before they are committed, and ClosePreviewModeAsync
 * deletes those rows again. Field reads then force some values, mask the SMTP password, switch off
 * the terms-of-use and NDA settings when no active document of that type exists, and let the
 * operator group lock matching keys in other groups. Saves reread the editable keys through that
 * same read path and only stage changes, which SetConfigurationSystemAsync commits with one
 * SaveChangesAsync call. Most public methods log exceptions and return a failure ResultModel;
 * GetSettingAsync and the date-template helpers let them propagate.
 */
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Files;
using Ixdalin.Ace.CredentialManagement.Common.Models;
using Ixdalin.Ace.CredentialManagement.Data;
using Ixdalin.Ace.CredentialManagement.Data.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading.Tasks;

using File = Ixdalin.Ace.CredentialManagement.Data.Models.File;
using ErrorCode = Ixdalin.Ace.CredentialManagement.Common.Enums.ErrorCode;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Services
{
    public class ConfigurationService : BaseService<ConfigurationService>, IConfigurationService
    {
        /// <summary>
        /// Used only to encrypt a submitted SMTP password before it is stored in the "general"
        /// group.
        /// </summary>
        protected readonly ICryptographyService _cryptographyService;
        /// <summary>
        /// Maps each configured culture name to its CultureInfo, with keys compared
        /// case-insensitively, so "en-us" and "en-US" count as one entry. GetConfigurationTexts
        /// produces one value per entry for every text key.
        /// </summary>
        private Dictionary<string, CultureInfo> Languages = new Dictionary<string, CultureInfo>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Mask sent out in place of a stored SMTP password. When a save sends this mask back and a
        /// password is already stored, the stored encrypted value is kept.
        /// </summary>
        private const string hidePassword = "•••••";
        public ConfigurationService(ICryptographyService cryptographyService, ILogger<ConfigurationService> logger, CMContext dbContext) : base(logger, dbContext)
        {
            initLanguages();
            _cryptographyService = cryptographyService;
        }

        /// <summary>
        /// Blank names are skipped and repeated names are added once. A name that is not a known
        /// culture is logged as a warning and left out, so the table can end up empty without the
        /// constructor failing.
        /// </summary>
        private void initLanguages()
        {
            foreach (var item in ConfigurationHelper.Languages)
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(item))
                    {
                        continue;
                    }

                    if (!Languages.ContainsKey(item))
                    {
                        Languages.Add(item, CultureInfo.GetCultureInfo(item));
                    }
                }
                catch (CultureNotFoundException e)
                {
                    Logger.LogWarning(e, "The system could not determine the settings language");
                }
            }
        }

        /// <summary>
        /// Admin and Operator both map to "operator". Null and every other role map to the empty
        /// string, which GetConfigurationFields treats as "general rows only, with operator locks
        /// applied".
        /// </summary>
        private string GetGroupByRole(UserRoleEnum? role)
        {
            string group = "";
            if (role == null)
            {
                return group;
            }
            switch (role.Value)
            {
                case UserRoleEnum.Admin:
                case UserRoleEnum.Operator:
                    group = "operator";
                    break;
            }
            return group;
        }

        /// <summary>
        /// Keeps only Value and AdditionalValue of each merged field, keyed by setting key; the
        /// IsEnabled flag computed by GetConfigurationFields is not passed on. GetDateTimeTemplate
        /// looks up culture entries in this dictionary.
        /// </summary>
        public async Task<ResultModel<Dictionary<string, ConfigurationSystemByGroup>>> GetConfigurationSystemByRoleAsync(UserRoleEnum? role, string personID)
        {
            try
            {
                string group = GetGroupByRole(role);
                // ToDictionary needs unique keys, and GetConfigurationFields has already grouped
                // by key, so each key appears once.
                var settings = (await GetConfigurationFields(group, personID)).ToDictionary(s => s.Key, s => new ConfigurationSystemByGroup()
                {
                    Value = s.Value, AdditionalValue = s.AdditionalValue
                });

                return ResultModel<Dictionary<string, ConfigurationSystemByGroup>>.SuccessModelResult(settings);
            }
            catch (Exception e)
            {
                Logger.LogError(e, e.Message);

                return ResultModel<Dictionary<string, ConfigurationSystemByGroup>>.FailureModelResult(ErrorCode.UnexpectedError, e.Message);
            }
        }

        public async Task<ResultModel<Dictionary<string, string>>> GetConfigurationTextByRoleAsync(CultureInfo culture, UserRoleEnum? role, string personID)
        {
            try
            {
                string group = GetGroupByRole(role);
                // CultureInfo.ToString gives the culture name, for example "fr-FR", which must
                // match the Language column exactly.
                string language = culture.ToString();
                // Only enabled stored texts of the role's group in this one language are read. For
                // a null or unknown role the group is the empty string.
                var allTexts = await dbContext.ConfigurationSystemTexts.AsNoTracking().Where(g => g.Group == group && g.Language == language && g.IsEnabled).ToListAsync();

                if (!string.IsNullOrEmpty(personID))
                {
                    // A preview row replaces the stored text with the same key, group and
                    // language, or is added when there is none. Disabled preview rows are already
                    // filtered out by the query.
                    foreach (var setting in await dbContext.PreviewConfigurationSystemTexts.AsNoTracking().Where(g => g.PersonID == personID && g.Group == group && g.Language == language && g.IsEnabled).ToListAsync())
                    {
                        var existing = allTexts.FirstOrDefault(f => f.Key == setting.Key && f.Group == setting.Group && f.Language == setting.Language);
                        if (existing == null)
                        {
                            allTexts.Add(new ConfigurationSystemText()
                            {
                                Language = setting.Language,
                                Value = setting.Value,
                                Group = setting.Group,
                                Key = setting.Key,
                                IsEnabled = setting.IsEnabled,
                            });
                        }
                        else
                        {
                            existing.IsEnabled = setting.IsEnabled;
                            existing.Value = setting.Value;
                        }
                    }
                }

                // Repeated keys can come only from repeated stored rows, since preview rows merge
                // into existing ones; the first row of each key wins.
                var data = allTexts.GroupBy(f => f.Key).ToDictionary(k => k.Key, v => v.First().Value);
                return ResultModel<Dictionary<string, string>>.SuccessModelResult(data);
            }
            catch (Exception e)
            {
                Logger.LogError(e, e.Message);

                return ResultModel<Dictionary<string, string>>.FailureModelResult(e.Message);
            }
        }

        /// <summary>
        /// Backs the settings page. Fields come with preview values and lock flags, and texts are
        /// returned only when a resource type is given. SaveConfigurationFields calls this with a
        /// null resource and a null person ID to learn which keys are editable.
        /// </summary>
        public async Task<ResultModel<ConfigurationPage>> GetConfigurationSystemAsync(string group, Type resource, string personID)
        {
            try
            {
                var configurationSystems = await GetConfigurationFields(group, personID);
                var configurationSystemTexts = await GetConfigurationTexts(group, resource, personID);
                return ResultModel<ConfigurationPage>.SuccessModelResult(new ConfigurationPage()
                {
                    ConfigurationSystems = configurationSystems,
                    ConfigurationSystemTexts = configurationSystemTexts
                });
            }
            catch (Exception e)
            {
                Logger.LogError(e, e.Message);

                return ResultModel<ConfigurationPage>.FailureModelResult(e.Message);
            }
        }

        /// <summary>
        /// Builds the field list for one group from the stored rows. The query is untracked, so the
        /// preview values written onto these entities below never reach the database.
        /// </summary>
        private async Task<List<ConfigurationSystemEdit>> GetConfigurationFields(string group, string previewPpersonID)
        {
            // All groups are loaded, not only the requested one, because the "general" rows and
            // the "operator" rows used for locking are needed as well.
            var defaultSettings = await dbContext.ConfigurationSystems.AsNoTracking().ToListAsync();

            if (!string.IsNullOrEmpty(previewPpersonID))
            {
                // This person's preview rows from every group are overlaid. A match needs the same
                // key and group, and a preview row with no match becomes a new entry.
                foreach (var setting in await dbContext.PreviewConfigurationSystems.AsNoTracking().Where(r => r.PersonID == previewPpersonID).ToListAsync())
                {
                    var existing = defaultSettings.Where(f => f.Key == setting.Key && f.Group == setting.Group).FirstOrDefault();
                    if (existing == null)
                    {
                        defaultSettings.Add(new ConfigurationSystem()
                        {
                            AdditionalValue = setting.AdditionalValue,
                            Value = setting.Value,
                            Group = setting.Group,
                            Key = setting.Key,
                        });
                    }
                    else
                    {
                        existing.AdditionalValue = setting.AdditionalValue;
                        existing.Value = setting.Value;
                    }
                }
            }

            // Rows in the "general" group are always included next to the requested group. When
            // group is "", as it is for an unknown or null role, only "general" rows remain. When
            // a key appears in both, the requested group's row wins.
            var settings = defaultSettings.Where(g => g.Group == group || g.Group == "general").OrderBy(g => g.Group == group ? 0 : 1).GroupBy(g => g.Key).Select(g => g.First()).Select(s => new ConfigurationSystemEdit()
            {
                Key = s.Key,
                Value = s.Value,
                AdditionalValue = s.AdditionalValue,
                IsEnabled = true
            }).ToList();

            // The last-name field is always shown as on and cannot be edited, whatever is stored.
            settings.Where(ff => ff.Key == "PersonLastName").ToList().ForEach(f =>
            {
                f.AdditionalValue = "1";
                f.Value = "1";
                f.IsEnabled = false;
            });

            // The general information area is always on and locked; its AdditionalValue stays as
            // stored.
            settings.Where(ff => ff.Key == "PersonGeneralInformationArea").ToList().ForEach(f =>
            {
                f.Value = "1";
                f.IsEnabled = false;
            });

            // A stored password is replaced by the mask so its value is not returned to callers. A
            // null value stays null, which SaveConfigurationFields reads as "no password stored".
            var smtpPassword = settings.FirstOrDefault(c => c.Key == nameof(SMTPOptions.SmtpPassword));
            if (smtpPassword?.Value != null)
            {
                smtpPassword.Value = hidePassword;
            }

            // Only the IDs and type IDs of active legal document versions are fetched, so the file
            // bytes are not loaded.
            var fileStates = await dbContext.LegalDocuments.AsNoTracking().Where(ff => ff.IsActiveVersion)
                                                .Select(item => new
                                                {
                                                    item.LegalDocumentID,
                                                    item.LegalDocumentTypeID
                                                }).ToListAsync();

            // Without an active terms-of-use document, the acceptance setting is forced off and
            // locked.
            if (!fileStates.Any(t => t.LegalDocumentTypeID == (int)LegalDocumentTypeEnum.TermsOfUse))
            {
                settings.Where(ff => ff.Key == "PersonAcceptTermsOfUse").ToList().ForEach(f =>
                {
                    f.Value = "0";
                    f.IsEnabled = false;
                    f.AdditionalValue = "0";
                });
            }

            // The NDA dialog is likewise forced off and locked when no active NDA document exists.
            // All on an empty list is true, so this also applies when there are no documents at
            // all.
            if (fileStates.All(t => t.LegalDocumentTypeID != (int)LegalDocumentTypeEnum.NonDisclosureAgreement))
            {
                settings.Where(ff => ff.Key == "PersonNDADialogEnabled").ToList().ForEach(f =>
                {
                    f.Value = "0";
                    f.IsEnabled = false;
                });
            }

            // In every group other than "operator", the operator row with the same key decides
            // whether a field stays editable. Operator Value "1" with AdditionalValue "0" leaves
            // the field editable with its own values. Operator Value "1" with AdditionalValue "1",
            // or any other Value such as "0", locks it.
            if (group != "operator")
            {
                // Built from defaultSettings, so the operator rows include this person's
                // operator-group preview values. ToDictionary throws if the operator group holds
                // the same key twice.
                var operatorSettingsObj = defaultSettings.Where(g => g.Group == "operator").ToDictionary(s => s.Key, s => s);
                foreach (var setting in settings)
                {
                    if (operatorSettingsObj.TryGetValue(setting.Key, out var operatorSetting))
                    {
                        if (operatorSetting.Value == "1")
                        {
                            if (operatorSetting.AdditionalValue == "1")
                            {
                                setting.IsEnabled = false;
                            }
                        }
                        else
                        {
                            setting.IsEnabled = false;
                        }
                        // A locked field shows the operator's values, so with operator Value "0"
                        // the field reads "0" even if its own row holds "1". A field already
                        // locked by the rules above also takes the operator's values when the
                        // operator group has that key.
                        if (!setting.IsEnabled)
                        {
                            setting.Value = operatorSetting.Value;
                            setting.AdditionalValue = operatorSetting.AdditionalValue;
                        }
                    }
                }
            }

            return settings;
        }

        /// <summary>
        /// Stages inserts or updates without saving, and SetConfigurationSystemAsync commits them
        /// together with the text changes. Nothing is staged for a null or empty list.
        /// </summary>
        private async Task SaveConfigurationFields(string group, List<ConfigurationSystemEdit> configurationSystems, bool isPreviewMode, string personID)
        {
            if (configurationSystems?.Count > 0)
            {
                // The editable keys are read without a preview overlay, so locks come from stored
                // values only. When that read fails, no fields are staged and no error is raised
                // here.
                var allowedGroupEdit = await GetConfigurationSystemAsync(group, null, null);
                if (allowedGroupEdit.ResultCode == Ixdalin.Ace.CredentialManagement.Common.Enums.ResultCode.Failure)
                {
                    return;
                }

                /// this allow to check if configuration setting exist in a configuration group before save
                var keysAllowed = allowedGroupEdit.Model.ConfigurationSystems.Where(f => f.IsEnabled).Select(k => k.Key);
                // Locked, forced-off or unknown keys are dropped without notice. The allowed list
                // also holds "general" rows, so for another group a general key can pass here and
                // is then written under the requested group.
                var canEditSettings = configurationSystems.Where(d => keysAllowed.Contains(d.Key)).ToList();
                if (group == "general")
                {
                    var settingPassword = configurationSystems.FirstOrDefault(c => c.Key == nameof(SMTPOptions.SmtpPassword));
                    if (settingPassword != null)
                    {
                        var existingPassword = allowedGroupEdit.Model.ConfigurationSystems.FirstOrDefault(c => c.Key == nameof(SMTPOptions.SmtpPassword));
                        // A mask sent back over an existing password means "keep it", so that
                        // entry is removed from the items to save. Otherwise the value is
                        // encrypted in place, including the mask itself when nothing was stored.
                        // Because the object is the same one held in canEditSettings, the
                        // encrypted text is what gets saved.
                        if (settingPassword.Value == hidePassword && existingPassword?.Value != null)
                        {
                            canEditSettings.Remove(settingPassword);
                        }
                        else
                        {
                            settingPassword.Value = _cryptographyService.EncryptPassword(settingPassword.Value);
                        }
                    }
                }

                var canEditKeys = canEditSettings.Select(k => k.Key).ToList();
                // Unlike the reads, this query is tracked, so the changes to Value and
                // AdditionalValue below are written by SaveChangesAsync.
                var existingSettings = await dbContext.ConfigurationSystems.Where(g => g.Group == group && canEditKeys.Contains(g.Key)).ToListAsync();

                foreach (var setting in canEditSettings)
                {
                    // Preview rows are always added as new rows for the person, and stored
                    // settings are left untouched in this branch.
                    if (isPreviewMode)
                    {
                        dbContext.PreviewConfigurationSystems.Add(new PreviewConfigurationSystem()
                        {
                            AdditionalValue = setting.AdditionalValue,
                            Group = group,
                            Key = setting.Key,
                            PersonID = personID,
                            Value = setting.Value
                        });
                    }
                    else
                    {
                        // An existing row in the group keeps its identity and only its two values
                        // change. A missing row is created under the requested group.
                        var existing = existingSettings.FirstOrDefault(s => s.Key == setting.Key);
                        if (existing == null)
                        {
                            existing = new ConfigurationSystem()
                            {
                                Key = setting.Key,
                                Group = group,
                            };
                            dbContext.ConfigurationSystems.Add(existing);
                        }
                        existing.Value = setting.Value;
                        existing.AdditionalValue = setting.AdditionalValue;
                    }
                }
            }
        }

        /// <summary>
        /// Returns one entry per public static string property of the resource type, with a value
        /// for every configured language. Each value is the stored or previewed text when present,
        /// otherwise the resource string for that culture, otherwise "".
        /// </summary>
        private async Task<List<ConfigurationSystemTextEdit>> GetConfigurationTexts(string group, Type resource, string personID)
        {
            if (resource == null)
            {
                return new List<ConfigurationSystemTextEdit>();
            }
            // A ResourceManager built from the type uses that type's resource base name. GetString
            // below resolves each key per culture with the usual fallback to parent and neutral
            // cultures.
            var resourceManager = new ResourceManager(resource);
            var props = resource?.GetProperties(BindingFlags.Public | BindingFlags.Static);
            var defaultValues = props?.Where(pi => pi.PropertyType == typeof(string)).Select(pi => pi.Name).ToList();

            // Every stored text of every group and language is loaded untracked; the group filter
            // is applied only after the preview overlay.
            var allConfigurationSystemTexts = await dbContext.ConfigurationSystemTexts.AsNoTracking().ToListAsync();

            if (!string.IsNullOrEmpty(personID))
            {
                foreach (var setting in await dbContext.PreviewConfigurationSystemTexts.AsNoTracking().Where(r => r.PersonID == personID).ToListAsync())
                {
                    var existing = allConfigurationSystemTexts.Where(f => f.Key == setting.Key && f.Group == setting.Group && f.Language == setting.Language).FirstOrDefault();
                    if (existing == null)
                    {
                        allConfigurationSystemTexts.Add(new ConfigurationSystemText()
                        {
                            Language = setting.Language,
                            Value = setting.Value,
                            Group = setting.Group,
                            Key = setting.Key,
                            IsEnabled = setting.IsEnabled,
                        });
                    }
                    else
                    {
                        existing.IsEnabled = setting.IsEnabled;
                        existing.Value = setting.Value;
                    }
                }
            }

            // The group's rows are grouped by key into one entry with a value per language.
            // IsEnabled comes from whichever language row is first, so differing flags collapse to
            // one. ToDictionary throws if one key has two rows for the same language.
            var settings = allConfigurationSystemTexts.Where(g => g.Group == group).GroupBy(d => d.Key).Select(s => new ConfigurationSystemTextEdit
            {
                Key = s.Key,
                IsEnabled = s.First().IsEnabled,
                ValueByLanguage = s.ToDictionary(v => v.Language, v => v.Value),
            }).ToList();

            var result = new List<ConfigurationSystemTextEdit>();
            // The resource keys drive the result: stored texts with no matching property are left
            // out, and keys without stored rows get an enabled entry with an empty map.
            foreach (var key in defaultValues)
            {
                var setting = settings.Where(v => v.Key == key).FirstOrDefault();
                if (setting == null)
                {
                    setting = new ConfigurationSystemTextEdit()
                    {
                        IsEnabled = true,
                        Key = key,
                        ValueByLanguage = new Dictionary<string, string>()
                    };
                }

                var newValues = new Dictionary<string, string>();
                // Example: with languages en-US and fr-FR and only an en-US row "Welcome" stored,
                // en-US keeps "Welcome" and fr-FR gets the resource value for fr-FR, or "" if
                // there is none. Stored languages that are not in the table are dropped.
                foreach (var item in Languages)
                {
                    if (!setting.ValueByLanguage.ContainsKey(item.Key))
                    {
                        var valueByDefaultLanguage = resourceManager.GetString(setting.Key, item.Value);
                        newValues.Add(item.Key, valueByDefaultLanguage ?? "");
                    }
                    else
                    {
                        newValues.Add(item.Key, setting.ValueByLanguage[item.Key]);
                    }
                }
                setting.ValueByLanguage = newValues;

                result.Add(setting);
            }

            return result;
        }

        public async Task<ResultModel> SetConfigurationSystemAsync(string group, ConfigurationPage data, string personID)
        {
            try
            {
                // Both save helpers only stage changes, so the single SaveChangesAsync below
                // commits the fields, texts and preview markers together. A null data argument
                // ends in the catch.
                await SaveConfigurationFields(group, data.ConfigurationSystems, data.IsPreviewMode, personID);
                await SaveConfigurationTexts(group, data.ConfigurationSystemTexts, data.IsPreviewMode, personID);
                // Preview mode records which role to preview as, always Operator, and which
                // section to return to. Every call replaces the person's pair of these rows.
                if (data.IsPreviewMode)
                {
                    dbContext.PreviewConfigurationSystems.RemoveRange(await dbContext.PreviewConfigurationSystems.Where(f => f.PersonID == personID
                                                                                                                          && f.Group == "general"
                                                                                                                          && (f.Key == "PreviewChosenRole" || f.Key == "PreviewRedirectSection"))
                                                                                                                 .ToListAsync());
                    dbContext.PreviewConfigurationSystems.Add(new PreviewConfigurationSystem()
                    {
                        Group = "general",
                        Key = "PreviewChosenRole",
                        PersonID = personID,
                        Value = UserRoleEnum.Operator.ToString()
                    });
                    dbContext.PreviewConfigurationSystems.Add(new PreviewConfigurationSystem()
                    {
                        Group = "general",
                        Key = "PreviewRedirectSection",
                        PersonID = personID,
                        Value = group
                    });
                }

                await dbContext.SaveChangesAsync();

                return ResultModel.SuccessResult();
            }
            catch (Exception e)
            {
                Logger.LogError(e, e.Message);

                return ResultModel.FailureResult(ErrorCode.UnexpectedError, e.Message);
            }
        }

        /// <summary>
        /// Deletes every stored text of every group and language. Afterwards GetConfigurationTexts
        /// falls back to resource strings, while GetConfigurationTextByRoleAsync returns only a
        /// person's preview texts.
        /// </summary>
        public async Task<ResultModel> ResetConfigurationTextAsync()
        {
            try
            {
                var all = await dbContext.ConfigurationSystemTexts.ToListAsync();
                dbContext.ConfigurationSystemTexts.RemoveRange(all);
                await dbContext.SaveChangesAsync();
                return ResultModel.SuccessResult();
            }
            catch (Exception e)
            {
                Logger.LogError(e, e.Message);

                return ResultModel.FailureResult(ErrorCode.UnexpectedError, e.Message);
            }
        }

        /// <summary>
        /// Each text is written once per language in its map, and the text's single IsEnabled flag
        /// goes to every language row. Nothing is staged for a null or empty list.
        /// </summary>
        private async Task SaveConfigurationTexts(string group, List<ConfigurationSystemTextEdit> configurationTexts, bool isPreviewMode, string personID)
        {
            if (configurationTexts?.Count > 0)
            {
                // Tracked query of the group's stored texts, so the updates below are saved. Rows
                // are matched by key and language.
                var configurationSystemTexts = await dbContext.ConfigurationSystemTexts.Where(g => g.Group == group).ToListAsync();

                foreach (var text in configurationTexts)
                {
                    foreach (var language in text.ValueByLanguage)
                    {
                        // In preview mode rows are only added and are never matched against
                        // earlier preview rows of the person.
                        if (isPreviewMode)
                        {
                            dbContext.PreviewConfigurationSystemTexts.Add(new PreviewConfigurationSystemText()
                            {
                                Value = language.Value,
                                PersonID = personID,
                                Key = text.Key,
                                Group = group,
                                IsEnabled = text.IsEnabled,
                                Language = language.Key,
                            });
                        }
                        else
                        {
                            var existing = configurationSystemTexts.FirstOrDefault(s => s.Key == text.Key && s.Language == language.Key);
                            if (existing == null)
                            {
                                existing = new ConfigurationSystemText()
                                {
                                    Group = group,
                                    Key = text.Key,
                                    Language = language.Key,
                                };
                                dbContext.ConfigurationSystemTexts.Add(existing);
                            }
                            existing.Value = language.Value;
                            existing.IsEnabled = text.IsEnabled;
                        }
                    }
                }
            }
        }

        public async Task<ResultModel<UserRoleEnum?>> GetPreviewConfigurationRoleAsync(string personID)
        {
            try
            {
                // No marker row means no preview is running, and the result is null. A stored
                // value that is not a UserRoleEnum name makes Enum.Parse throw, which becomes a
                // failure result.
                var item = await dbContext.PreviewConfigurationSystems.Where(f => f.PersonID == personID && f.Key == "PreviewChosenRole").FirstOrDefaultAsync();
                if (item != null)
                {
                    return ResultModel<UserRoleEnum?>.SuccessModelResult((UserRoleEnum)Enum.Parse(typeof(UserRoleEnum), item.Value));
                }

                return ResultModel<UserRoleEnum?>.SuccessModelResult(null);
            }
            catch (Exception e)
            {
                Logger.LogError(e, e.Message);

                return ResultModel<UserRoleEnum?>.FailureModelResult(ErrorCode.UnexpectedError, e.Message);
            }
        }

        public async Task<ResultModel> ClosePreviewModeAsync(string personID)
        {
            try
            {
                // Every preview setting and text of the person is removed, marker rows included.
                // Afterwards reads show stored values and GetPreviewConfigurationRoleAsync returns
                // null.
                var settings = await dbContext.PreviewConfigurationSystems.Where(f => f.PersonID == personID).ToListAsync();
                var texts = await dbContext.PreviewConfigurationSystemTexts.Where(f => f.PersonID == personID).ToListAsync();
                dbContext.RemoveRange(settings);
                dbContext.RemoveRange(texts);
                await dbContext.SaveChangesAsync();

                return ResultModel.SuccessResult();
            }
            catch (Exception e)
            {
                Logger.LogError(e, e.Message);

                return ResultModel<UserRoleEnum?>.FailureModelResult(ErrorCode.UnexpectedError, e.Message);
            }
        }
        public async Task<ResultModel> ChangeRolePreviewModeAsync(UserRoleEnum role, string personID)
        {
            try
            {
                // Every marker row is updated. When no preview has been started, this
                // does nothing and still reports success.
                var items = await dbContext.PreviewConfigurationSystems.Where(f => f.PersonID == personID && f.Key == "PreviewChosenRole").ToListAsync();
                if (items.Count > 0)
                {
                    items.ForEach(item => item.Value = role.ToString());
                    await dbContext.SaveChangesAsync();
                }
                return ResultModel.SuccessResult();
            }
            catch (Exception e)
            {
                Logger.LogError(e, e.Message);

                return ResultModel<UserRoleEnum?>.FailureModelResult(ErrorCode.UnexpectedError, e.Message);
            }
        }

        /// <summary>
        /// this method return bytes
        /// by default, whithFileValue option is true
        /// </summary>
        public async Task<ResultModel<FileData>> GetLegalDocumentAsync(LegalDocumentTypeEnum documentType, bool withFileValue = true)
        {
            try
            {
                // FileID and LegalDocumentID both carry the document's ID, and Comment carries its
                // version number. When several versions are active, whichever the database returns
                // first is used.
                FileData FileData = await dbContext.LegalDocuments
                                                    .AsNoTracking()
                                                    .Where(ff => ff.LegalDocumentTypeID == (int)documentType && ff.IsActiveVersion)
                     .Select(file => new FileData(new File()
                     {
                         FileID = file.LegalDocumentID,
                         LegalDocumentID = file.LegalDocumentID,
                         ContentType = "application/pdf",
                         Comment = file.VersionNumber,
                         CreationDate = file.CreationDate,
                         OriginalName = file.Name,
                         FileValue = withFileValue ? file.FileValue : null
                     }, withFileValue)).FirstOrDefaultAsync();
                // A missing document is reported as a failure built without a message and with
                // IsNotFound set. An exception instead gives a failure that carries its message.
                if (FileData == null)
                {
                    var message = $"Document {documentType} not found";
                    Logger.LogTrace(message);
                    var notFoundResult = ResultModel<FileData>.FailureModelResult();
                    notFoundResult.IsNotFound = true;
                    return notFoundResult;
                }
                return ResultModel<FileData>.SuccessModelResult(FileData);
            }
            catch (Exception e)
            {
                Logger.LogError(e, e.Message);

                return ResultModel<FileData>.FailureModelResult(e.Message);
            }
        }

        public async Task<ResultModel> SetLegalDocumentAsync(IFormFile file, string documentName, LegalDocumentTypeEnum documentType)
        {
            try
            {
                // A non-empty file adds a new active version and deactivates the current ones. A
                // null or empty file only renames the active version.
                if (file != null && file.Length > 0)
                {
                    // Stub entities holding only the ID and version are projected, so the stored
                    // files are not loaded.
                    var oldLegalDocuments = await dbContext.LegalDocuments
                        .Where(ff => ff.LegalDocumentTypeID == (int)documentType && ff.IsActiveVersion)
                        .Select(item => new LegalDocument()
                        {
                            LegalDocumentID = item.LegalDocumentID,
                            VersionNumber = item.VersionNumber
                        }).ToListAsync();

                    // Attaching a stub and marking IsActiveVersion as modified writes the stub's
                    // default false, which deactivates the old version without reading it fully.
                    // These updates and the new row go out in the one SaveChangesAsync below.
                    oldLegalDocuments.ForEach(item =>
                    {
                        dbContext.LegalDocuments.Attach(item)
                                                .Property(x => x.IsActiveVersion).IsModified = true;
                    });

                    // The first version of a type is "0"; otherwise the next number after the
                    // highest current one is used, so an active "2" gives "3".
                    var newVersion = oldLegalDocuments.Count > 0 ? GetNewVersionNumber(oldLegalDocuments) : "0";

                    dbContext.Add(new LegalDocument()
                    {
                        CreationDate = DateTimeOffset.UtcNow,
                        IsActiveVersion = true,
                        LegalDocumentID = Guid.NewGuid(),
                        LegalDocumentTypeID = (int)documentType,
                        Name = documentName,
                        VersionNumber = newVersion,
                        FileValue = file.SaveAs()
                    });
                    await dbContext.SaveChangesAsync();
                }
                else
                {
                    // The rename also uses a stub, and only Name is marked as modified, so the
                    // other columns stay as stored.
                    var legalDocument = await dbContext.LegalDocuments
                        .Where(ff => ff.LegalDocumentTypeID == (int)documentType && ff.IsActiveVersion)
                        .Select(item => new LegalDocument()
                        {
                            LegalDocumentID = item.LegalDocumentID,
                            Name = documentName
                        }).FirstOrDefaultAsync();

                    dbContext.LegalDocuments.Attach(legalDocument)
                                            .Property(x => x.Name).IsModified = true;
                    await dbContext.SaveChangesAsync();
                }

                return ResultModel.SuccessResult();
            }
            catch (Exception e)
            {
                Logger.LogError(e, e.Message);

                return ResultModel.FailureResult(ErrorCode.UnexpectedError, e.Message);
            }
        }

        private static string GetNewVersionNumber(List<LegalDocument> oldLegalDocuments)
        {
            var maxVersion = oldLegalDocuments.Max(a => a.VersionNumber);
            // Version numbers are stored as strings. int.Parse throws on a non-numeric one, and
            // the caller turns that into a failure result.
            return (int.Parse(maxVersion) + 1).ToString();
        }

        public async Task<T> GetSettingAsync<T>(Guid settingID)
        {
            // Values are stored as UTF-8 JSON bytes by SetSettingAsync. A missing row or a null
            // value gives default(T), for example null for a reference type or 0 for int. Database
            // and JSON errors are not caught here.
            var settings = await dbContext.Settings.Where(ff => ff.SettingID == settingID).FirstOrDefaultAsync();
            if (settings == null || settings.Value == null)
            {
                return default;
            }

            return System.Text.Json.JsonSerializer.Deserialize<T>(settings.Value);
        }

        public async Task<ResultModel> SetSettingAsync(Guid settingID, object value)
        {
            try
            {
                // A new row gets the given ID; an existing one is tracked and updated.
                var settings = await dbContext.Settings.Where(ff => ff.SettingID == settingID).FirstOrDefaultAsync();
                if (settings == null)
                {
                    settings = new Data.Models.Setting()
                    {
                        SettingID = settingID,
                    };
                    dbContext.Settings.Add(settings);
                }

                // Storing null makes GetSettingAsync return default(T) for this ID, the same as a
                // missing row.
                if (value == null)
                {
                    settings.Value = null;
                }
                else
                {
                    // With a parameter typed as object, System.Text.Json serializes the value's
                    // runtime type, so readers must use a compatible T.
                    settings.Value = System.Text.Json.JsonSerializer.SerializeToUtf8Bytes(value);
                }

                await dbContext.SaveChangesAsync();

                return ResultModel.SuccessResult();
            }
            catch (Exception e)
            {
                Logger.LogError(e, e.Message);

                return ResultModel.FailureResult(ErrorCode.UnexpectedError, e.Message);
            }
        }

        public async Task<string> GetDateTimeTemplate(UserRoleEnum? role, string personID, CultureInfo cultureInfo)
        {
            // Uses the role's merged settings, including preview values when a person ID is given,
            // and returns only the combined date-and-time template.
            var (_, timeTemplate) = GetDateTimeTemplates((await GetConfigurationSystemByRoleAsync(role, personID)).Model, cultureInfo);
            return timeTemplate;
        }

        public Tuple<string, string> GetDateTimeTemplates(Dictionary<string, ConfigurationSystemByGroup> fieldAccess, CultureInfo cultureInfo)
        {
            // Settings are looked up by culture name, such as "fr-FR". Without that key the
            // "en-US" entry is used, and the indexer throws when that entry is missing too.
            if (!fieldAccess.TryGetValue(cultureInfo.Name, out var configurationSystem))
            {
                configurationSystem = fieldAccess["en-US"];
            }

            // The setting's Value holds JSON for a Language with date and time templates.
            var language = JsonConvert.DeserializeObject<Language>(configurationSystem.Value);
            // A " a" AM/PM marker becomes the .NET "tt" specifier, so date "MM/dd/yyyy" and time
            // "hh:mm a" give "MM/dd/yyyy hh:mm tt". The tuple's first item is the date template
            // alone.
            var timeTemplate = language.Templates.DateTemplate + " " + language.Templates.TimeTemplate.Replace(" a", " tt");
            return new Tuple<string, string>(language.Templates.DateTemplate, timeTemplate);
        }
    }
}
