/*
 * Reads and writes the visitor-management configuration: per-group flag settings, per-language
 * texts, legal documents and JSON-serialized settings, all through the shared DbContext. Preview
 * mode keeps one person's draft in separate Preview tables. On read, those rows are laid over
 * untracked copies of the live rows in memory. On a preview save, new preview rows are added and
 * live rows are left alone. ClosePreviewModeAsync deletes that person's preview rows. Reads map a
 * role to a group name with GetGroupByRole, then GetConfigurationFields merges rows and applies
 * fixed and receptionist-derived locks. SaveConfigurationFields reuses those locks to decide which
 * keys a save may change. Each public save stages all its changes and commits them with one
 * SaveChangesAsync call.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Files;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data;
using Ixdalin.Ace.VisitorManagement.Data.Models;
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

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    /// <summary>
    /// Configuration service
    /// </summary>
    public class ConfigurationService : BaseService<ConfigurationService>, IConfigurationService
    {
        /// <summary>
        /// Cryptography service
        /// </summary>
        protected readonly ICryptographyService _cryptographyService;
        /// <summary>
        /// Mask sent to clients in place of a stored SmtpPassword. If a save sends this exact
        /// string back while a password is stored, the stored value is kept.
        /// </summary>
        private const string hidePassword = "•••••";
        /// <summary>
        /// Culture lookup keyed by language code, ignoring case, so "en-us" and "en-US" are one
        /// entry. It is filled once per instance by initLanguages, and its keys decide which
        /// languages each text gets a value for in GetConfigurationTexts.
        /// </summary>
        private Dictionary<string, CultureInfo> Languages = new Dictionary<string, CultureInfo>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationService"/> class.
        /// </summary>
        /// <param name="cryptographyService">Cryptography service</param>
        /// <param name="logger">Logger</param>
        /// <param name="dbContext">DB Context</param>
        public ConfigurationService(ICryptographyService cryptographyService, ILogger<ConfigurationService> logger, VMContext dbContext) : base(logger, dbContext)
        {
            // Runs before the cryptography service is assigned; initLanguages does not use it.
            initLanguages();
            _cryptographyService = cryptographyService;
        }

        /// <summary>
        /// Skips blank codes and codes already added (case-insensitively). A code that .NET cannot
        /// resolve is logged as a warning and skipped, so one bad entry neither stops the loop nor
        /// fails construction.
        /// </summary>
        private void initLanguages()
        {
            foreach (var language in ConfigurationHelper.Languages)
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(language))
                    {
                        continue;
                    }

                    if (!Languages.ContainsKey(language))
                    {
                        // GetCultureInfo throws CultureNotFoundException for an unknown name,
                        // which the catch below handles per entry.
                        Languages.Add(language, CultureInfo.GetCultureInfo(language));
                    }
                }
                catch (CultureNotFoundException ex)
                {
                    Logger.LogWarning(ex, "The system could not determine the settings language");
                }
            }
        }

        /// <summary>
        /// Translates a role into the value stored in the Group column. A null role is treated as
        /// an anonymous visitor.
        /// </summary>
        private string GetGroupByRole(UserRoleEnum? role)
        {
            if (!role.HasValue)
            {
                return "visitor";
            }

            var group = "";
            switch (role.Value)
            {
                // Admin shares the receptionist group. Any role not listed, including Visitor,
                // falls through to "visitor".
                case UserRoleEnum.Admin:
                case UserRoleEnum.Receptionist:
                    group = "receptionist"; break;
                case UserRoleEnum.Host:
                    group = "host"; break;
                default:
                    group = "visitor"; break;
            }

            return group;
        }

        /// <summary>
        /// Gets the configuration system by role
        /// </summary>
        /// <param name="role">User role</param>
        /// <param name="personID">Person identifier</param>
        public async Task<ResultModel<Dictionary<string, ConfigurationSystemByGroup>>> GetConfigurationSystemByRoleAsync(UserRoleEnum? role, string personID)
        {
            try
            {
                // Returns the same merged and locked fields the editing page gets, but reduces
                // each one to its value pair and drops the IsEnabled flag.
                var group = GetGroupByRole(role);
                var config = await GetConfigurationFields(group, personID);
                // Keys are unique here because GetConfigurationFields keeps one row per key, so
                // ToDictionary cannot hit a duplicate.
                return ResultModel<Dictionary<string, ConfigurationSystemByGroup>>.SuccessModelResult(config.ToDictionary(s => s.Key, s => new ConfigurationSystemByGroup { Value = s.Value, AdditionalValue = s.AdditionalValue }));
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<Dictionary<string, ConfigurationSystemByGroup>>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        /// <summary>
        /// Gets the configuration system texts by role
        /// </summary>
        /// <param name="culture">Culture</param>
        /// <param name="role">User role</param>
        /// <param name="personID">Person identifier</param>
        public async Task<ResultModel<Dictionary<string, string>>> GetConfigurationTextByRoleAsync(CultureInfo culture, UserRoleEnum? role, string personID)
        {
            try
            {
                var group = GetGroupByRole(role);
                var language = culture.ToString();
                // Visitor texts are always included next to the role's own group, so a host also
                // receives visitor texts. Only enabled rows whose Language equals the culture name
                // (for example "en-US") are read.
                var allTexts = await dbContext.ConfigurationSystemTexts.AsNoTracking()
                                              .Where(g => (g.Group == group || g.Group == "visitor") && g.Language == language && g.IsEnabled)
                                              .ToListAsync();

                if (!string.IsNullOrEmpty(personID))
                {
                    // Preview rows are read for the role's group only, not for "visitor", and only
                    // enabled ones.
                    var settings = await dbContext.PreviewConfigurationSystemTexts.AsNoTracking().Where(g => g.PersonID == personID
                                                                                                        && g.Group == group
                                                                                                        && g.Language == language
                                                                                                        && g.IsEnabled)
                                                                                               .ToListAsync();
                    foreach (var setting in settings)
                    {
                        // An entry matching on key, group and language is overwritten in memory;
                        // otherwise the preview row is appended. The list is untracked, so nothing
                        // is written back.
                        var configText = allTexts.FirstOrDefault(f => f.Key == setting.Key && f.Group == setting.Group && f.Language == setting.Language);

                        if (configText == null)
                        {
                            allTexts.Add(new ConfigurationSystemText {
                                Language = setting.Language,
                                Value = setting.Value,
                                Group = setting.Group,
                                Key = setting.Key,
                                IsEnabled = setting.IsEnabled
                            });
                        }
                        else
                        {
                            configText.IsEnabled = setting.IsEnabled;
                            configText.Value = setting.Value;
                        }
                    }
                }

                // When a key is present in both the role group and "visitor", First() keeps
                // whichever row comes first in the list. The query sets no order, and appended
                // preview rows come after all live rows.
                return ResultModel<Dictionary<string, string>>.SuccessModelResult(allTexts.GroupBy(f => f.Key)
                                                                                          .ToDictionary(k => k.Key, v => v.First().Value));
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<Dictionary<string, string>>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        /// <summary>
        /// Gets the configuration
        /// </summary>
        /// <param name="group">Configuration group</param>
        /// <param name="resource">ResourceType</param>
        /// <param name="personID">Person identifier</param>
        public async Task<ResultModel<ConfigurationPage>> GetConfigurationSystemAsync(string group, Type resource, string personID)
        {
            try
            {
                // Fields and texts are awaited one after the other because EF Core does not allow
                // two operations at once on one DbContext. With a null resource the text list
                // comes back empty, which is how SaveConfigurationFields asks for fields only.
                var configurationSystems = await GetConfigurationFields(group, personID);
                var configurationSystemTexts = await GetConfigurationTexts(group, resource, personID);

                return ResultModel<ConfigurationPage>.SuccessModelResult(new ConfigurationPage() { ConfigurationSystems = configurationSystems, ConfigurationSystemTexts = configurationSystemTexts });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<ConfigurationPage>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        /// <summary>
        /// Loads every live row from every group, because the result also needs "general" rows, the
        /// two visit keys and the receptionist rows used for locking. The person's preview rows are
        /// overlaid across all groups, matched on key and group.
        /// </summary>
        private async Task<List<ConfigurationSystemEdit>> GetConfigurationFields(string group, string previewPpersonID)
        {
            var configurationSystems = await dbContext.ConfigurationSystems.AsNoTracking().ToListAsync();

            if (!string.IsNullOrEmpty(previewPpersonID))
            {
                var previewSettings = await dbContext.PreviewConfigurationSystems.AsNoTracking()
                                                                                 .Where(r => r.PersonID == previewPpersonID)
                                                                                 .ToListAsync();
                foreach (var setting in previewSettings)
                {
                    // These rows were read with AsNoTracking, so the overlay changes only
                    // in-memory copies.
                    var configSystem = configurationSystems.FirstOrDefault(f => f.Key == setting.Key && f.Group == setting.Group);

                    if (configSystem == null)
                    {
                        configurationSystems.Add(new ConfigurationSystem {
                            AdditionalValue = setting.AdditionalValue,
                            Value = setting.Value,
                            Group = setting.Group,
                            Key = setting.Key
                        });
                    }
                    else
                    {
                        configSystem.AdditionalValue = setting.AdditionalValue;
                        configSystem.Value = setting.Value;
                    }
                }
            }

            // Besides the requested group, "general" rows and the two visit keys are always
            // included, so every role sees them whatever their group.
            // When a key appears in more than one included group, the requested group's row wins.
            var canEditSettings = configurationSystems.Where(g => g.Group == group || g.Group == "general" || g.Key == "VisitCheckInWithoutCard" || g.Key == "DefaultVisitDuration").OrderBy(g => g.Group == group ? 0 : 1).GroupBy(g => g.Key).Select(g => g.First()).Select(s => new ConfigurationSystemEdit
            {
                Key = s.Key,
                Value = s.Value,
                AdditionalValue = s.AdditionalValue,
                IsEnabled = true
            }).ToList();

            // Fixed rules run after the merge and override both stored and preview values. A rule
            // whose key is absent matches nothing and does nothing. The earlier ToList is needed
            // because ForEach is a List method.
            canEditSettings.Where(ff => ff.Key == "PersonalDataLastName").ToList().ForEach(f =>
            {
                f.AdditionalValue = "1";
                f.Value = "1";
                f.IsEnabled = false;
            });

            canEditSettings.Where(ff => ff.Key == "PersonalDataGeneralInformationArea").ToList().ForEach(f =>
            {
                // Forced on and locked, but its AdditionalValue is left as stored.
                f.Value = "1";
                f.IsEnabled = false;
            });

            canEditSettings.Where(ff => ff.Key == "VisitArrival" || ff.Key == "VisitDeparture").ToList().ForEach(f =>
            {
                // Only AdditionalValue is reset here; both keys stay editable.
                f.AdditionalValue = "0";
            });

            canEditSettings.Where(ff => ff.Key == "ReceptionistFirstSave").ToList().ForEach(f =>
            {
                // This flag can never be edited from the page; only UnlockMenuHostAndVisitorAsync
                // writes it.
                f.IsEnabled = false;
            });

            // Masking runs after every other rule. A null password stays null, and
            // SaveConfigurationFields checks for that to tell a stored password from none.
            var smtpPassword = canEditSettings.FirstOrDefault(c => c.Key == "SmtpPassword");

            if (smtpPassword?.Value != null)
            {
                smtpPassword.Value = hidePassword;
            }

            // Only the ID and type of each active version are projected, so file contents are not
            // loaded.
            var selectedLegalDocs = await dbContext.LegalDocuments.AsNoTracking().Where(ff => ff.IsActiveVersion)
                                                                      .Select(item => new
                                                                      {
                                                                          item.LegalDocumentID,
                                                                          item.LegalDocumentTypeID
                                                                      })
                                                                      .ToListAsync();

            // Terms-of-use acceptance can only be turned on while an active terms-of-use legal
            // document exists; otherwise it is forced off and locked.
            if (!selectedLegalDocs.Any(t => t.LegalDocumentTypeID == (int)LegalDocumentTypeEnum.TermsOfUse))
            {
                canEditSettings.Where(ff => ff.Key == "PersonalDataAcceptTermsOfUse").ToList().ForEach(f =>
                {
                    f.Value = "0";
                    f.IsEnabled = false;
                    f.AdditionalValue = "0";
                });
            }

            if (!selectedLegalDocs.Any(t => t.LegalDocumentTypeID == (int)LegalDocumentTypeEnum.NonDisclosureAgreement))
            {
                // Locked off when no active non-disclosure agreement exists. Unlike terms of use,
                // its AdditionalValue is kept.
                canEditSettings.Where(ff => ff.Key == "VisitorNDADialogEnabled").ToList().ForEach(f =>
                {
                    f.Value = "0";
                    f.IsEnabled = false;
                });
            }

            // For any group other than receptionist, receptionist rows work as ceilings.
            // Receptionist Value "1" with AdditionalValue "0" leaves the setting editable with its
            // own values. "1" with "1" locks it. Any Value other than "1", including null, also
            // locks it. A locked setting then takes the receptionist's Value and AdditionalValue.
            // This includes settings already locked above, such as PersonalDataLastName, whenever
            // the receptionist group has that key.
            if (group != "receptionist")
            {
                // ToDictionary throws if the receptionist group holds one key twice. The preview
                // overlay adds a row only when no key-and-group match exists, so it creates no
                // such duplicate.
                var configuration = configurationSystems.Where(g => g.Group == "receptionist").ToDictionary(s => s.Key);

                foreach (var canEditSetting in canEditSettings)
                {
                    if (configuration.TryGetValue(canEditSetting.Key, out var configFromReceptionist))
                    {
                        if (configFromReceptionist.Value == "1")
                        {
                            if (configFromReceptionist.AdditionalValue == "1")
                            {
                                canEditSetting.IsEnabled = false;
                            }
                        }
                        else
                        {
                            canEditSetting.IsEnabled = false;
                        }

                        if (!canEditSetting.IsEnabled)
                        {
                            canEditSetting.Value = configFromReceptionist.Value;
                            canEditSetting.AdditionalValue = configFromReceptionist.AdditionalValue;
                        }
                    }
                }

                // Applied after the receptionist copy, so for hosts these document and photo keys
                // end up off and locked whatever the receptionist set.
                if (group == "host")
                {
                    canEditSettings.Where(ff => ff.Key == "PersonalDataScanDocument"
                                              || ff.Key == "PersonalDataCapturePhoto"
                                              || ff.Key == "PersonalDataDocumentArea"
                                              || ff.Key == "PersonalDataDocumentAreaHeader"
                                              || ff.Key == "PersonalDataNdaSigned"
                                              || ff.Key == "PersonalDataOtherDocsSigned"
                                              || ff.Key == "PersonalDataTermsOfUseSigned").ToList().ForEach(f =>
                                              {
                                                  f.Value = "0";
                                                  f.IsEnabled = false;
                                              });
                }
            }
            return canEditSettings;
        }

        /// <summary>
        /// Text keys come from the public static string properties of the resource type, the shape
        /// of a generated resource designer class. Each key yields one entry with a value for every
        /// configured language: the stored text if present, otherwise the resource string for that
        /// culture, otherwise "". Stored keys with no matching property are left out.
        /// </summary>
        private async Task<List<ConfigurationSystemTextEdit>> GetConfigurationTexts(string group, Type resource, string previewPersonId)
        {
            // SaveConfigurationFields passes null to skip this work entirely.
            if (resource == null) return new List<ConfigurationSystemTextEdit>();
            var resourceManager = new ResourceManager(resource);
            var propertyList = resource?.GetProperties(BindingFlags.Static | BindingFlags.Public);
            var defaultValues = propertyList.Where(pi => pi.PropertyType == typeof(string)).Select(pi => pi.Name).ToList();

            // All groups are loaded and filtered only after the preview overlay. Unlike the
            // by-role text query, disabled preview rows are overlaid here too.
            var allConfigurationSystemTexts = await dbContext.ConfigurationSystemTexts.AsNoTracking().ToListAsync();

            List<ConfigurationSystemTextEdit> dataSetting;
            if (!string.IsNullOrEmpty(previewPersonId))
            {
                var previewSetting = await dbContext.PreviewConfigurationSystemTexts.AsNoTracking()
                                                                                    .Where(r => r.PersonID == previewPersonId)
                                                                                    .ToListAsync();
                foreach (var setting in previewSetting)
                {
                    var configSystemText = allConfigurationSystemTexts.FirstOrDefault(f => f.Key == setting.Key && f.Group == setting.Group && f.Language == setting.Language);

                    if (configSystemText == null)
                    {
                        allConfigurationSystemTexts.Add(new ConfigurationSystemText {
                            Language = setting.Language,
                            Value = setting.Value,
                            Group = setting.Group,
                            Key = setting.Key,
                            IsEnabled = setting.IsEnabled
                        });
                    }
                    else
                    {
                        configSystemText.IsEnabled = setting.IsEnabled;
                        configSystemText.Value = setting.Value;
                    }
                }
            }

            // One entry per key in the group. IsEnabled comes from the key's first row, even
            // though each language row stores its own flag. ToDictionary throws if the group holds
            // the same key and language twice.
            dataSetting = allConfigurationSystemTexts.Where(g => g.Group == group).GroupBy(d => d.Key).Select(s => new ConfigurationSystemTextEdit
            {
                Key = s.Key,
                IsEnabled = s.First().IsEnabled,
                ValueByLanguage = s.ToDictionary(v => v.Language, v => v.Value)
            }).ToList();

            var groupSetting = new List<ConfigurationSystemTextEdit>();
            foreach (var key in defaultValues)
            {
                var setting = dataSetting.FirstOrDefault(v => v.Key == key);

                if (setting == null)
                {
                    setting = new ConfigurationSystemTextEdit { IsEnabled = true, Key = key, ValueByLanguage = new Dictionary<string, string>() };
                }

                var valueByLanguage = new Dictionary<string, string>();
                // Stored languages missing from Languages are dropped. Example: stored {"en-US":
                // "Welcome"} with languages en-US and fr-FR gives en-US "Welcome" and fr-FR from
                // the French resource, or "" if it has none.
                foreach (var language in Languages)
                {
                    if (!setting.ValueByLanguage.ContainsKey(language.Key))
                    {
                        // ResourceManager.GetString falls back through parent cultures to the
                        // neutral resources before it returns null.
                        valueByLanguage.Add(language.Key, resourceManager.GetString(setting.Key, language.Value) ?? "");
                        continue;
                    }

                    valueByLanguage.Add(language.Key, setting.ValueByLanguage[language.Key]);
                }

                // Replaces the whole dictionary, so the returned entry holds exactly the
                // configured languages.
                setting.ValueByLanguage = valueByLanguage;
                groupSetting.Add(setting);
            }

            return groupSetting;
        }

        /// <summary>
        /// Sets the configuration
        /// </summary>
        /// <param name="group">Configuration group</param>
        /// <param name="data">Configuration to save</param>
        public async Task<ResultModel> SetConfigurationSystemAsync(string group, ConfigurationPage data, string personID)
        {
            try
            {
                // Fields are staged before texts, and neither helper saves. The single
                // SaveChangesAsync below commits both, plus the preview markers, so an exception
                // before it stores nothing.
                await SaveConfigurationFields(group, data.ConfigurationSystems, data.IsPreviewMode, personID);
                await SaveConfigurationTexts(group, data.ConfigurationSystemTexts, data.IsPreviewMode, personID);

                // The role and redirect markers are replaced on every preview save, so one
                // person holds one row per key.
                if (data.IsPreviewMode)
                {
                    // The old markers are removed before the new ones are added. Group "host"
                    // stores Host, "visitor" stores Visitor, and any other group, such as
                    // "receptionist" or "general", stores Receptionist. The redirect marker keeps
                    // the raw group name.
                    dbContext.PreviewConfigurationSystems.RemoveRange(await dbContext.PreviewConfigurationSystems.Where(f => f.PersonID == personID
                                                                                                                          && f.Group == "general"
                                                                                                                          && (f.Key == "PreviewChosenRole" || f.Key == "PreviewRedirectSection"))
                                                                                                                 .ToListAsync());
                    dbContext.PreviewConfigurationSystems.Add(new PreviewConfigurationSystem
                    {
                        Group = "general",
                        Key = "PreviewChosenRole",
                        PersonID = personID,
                        Value = group == "host" ? UserRoleEnum.Host.ToString() : group == "visitor" ? UserRoleEnum.Visitor.ToString() : UserRoleEnum.Receptionist.ToString()
                    });
                    dbContext.PreviewConfigurationSystems.Add(new PreviewConfigurationSystem
                    {
                        Group = "general",
                        Key = "PreviewRedirectSection",
                        PersonID = personID,
                        Value = group
                    });
                }

                await dbContext.SaveChangesAsync();

                return ResultModel.SuccessResult(ErrorCode.NoError);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel.FailureResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        /// <summary>
        /// Reset texts
        /// </summary>
        public async Task<ResultModel> ResetConfigurationTextAsync()
        {
            try
            {
                // Deletes every live text in every group and language; preview texts are
                // untouched. Afterwards GetConfigurationTexts falls back to resource strings.
                // Entities are loaded with tracking because RemoveRange needs them tracked.
                var settings = dbContext.ConfigurationSystemTexts;
                var configurationSystemTexts = await dbContext.ConfigurationSystemTexts.ToListAsync();

                settings.RemoveRange(configurationSystemTexts);
                await dbContext.SaveChangesAsync();
                return ResultModel.SuccessResult(ErrorCode.NoError);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel.FailureResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        /// <summary>
        /// Does nothing for a null or empty list. Editable keys are worked out by reading the group
        /// again with no resource and no preview person, so locks follow live data, not the
        /// caller's draft. Submitted keys that are locked are dropped silently. If that read fails,
        /// nothing is staged and no error is raised.
        /// </summary>
        private async Task SaveConfigurationFields(string group, List<ConfigurationSystemEdit> configurationSystems, bool isPreviewMode, string personID)
        {
            if (configurationSystems?.Count > 0)
            {
                var response = await GetConfigurationSystemAsync(group, null, null);

                if (response.ResultCode == ResultCode.Success)
                {
                    // Deferred query, evaluated again for each Contains call below.
                    var keysAllowed = response.Model.ConfigurationSystems.Where(f => f.IsEnabled).Select(k => k.Key);
                    var canEditSettings = configurationSystems.Where(d => keysAllowed.Contains(d.Key)).ToList();

                    if (group == "general")
                    {
                        // Looked up in the full submitted list, but it is the same object as any
                        // copy in canEditSettings, so Remove and the encrypted value below act on
                        // that shared item.
                        var newSmtpPassword = configurationSystems.FirstOrDefault(c => c.Key == "SmtpPassword");

                        if (newSmtpPassword != null)
                        {
                            var oldUserPassword = response.Model.ConfigurationSystems.FirstOrDefault(c => c.Key == "SmtpPassword");

                            // Getting the mask back while the stored value is non-null means
                            // unchanged. The item is removed so the encrypted value in the
                            // database stays as it is. Any other value is encrypted before it is
                            // staged.
                            if(newSmtpPassword.Value == hidePassword && oldUserPassword?.Value != null)
                            {
                                canEditSettings.Remove(newSmtpPassword);
                            } 
                            else
                            {
                                newSmtpPassword.Value = _cryptographyService.EncryptPassword(newSmtpPassword.Value);
                            }
                        }
                    }

                    var canEditKeys = canEditSettings.Select(k => k.Key).ToList();
                    // Queried with tracking, so assigning Value and AdditionalValue below becomes
                    // an UPDATE on save.
                    var allConfigurationSystemText = await dbContext.ConfigurationSystems.Where(g => g.Group == group && canEditKeys.Contains(g.Key)).ToListAsync();

                    foreach (var setting in canEditSettings)
                    {
                        // A preview save adds a new row on every call and never touches live rows.
                        // A live save updates the matching row or inserts one for the group.
                        if (isPreviewMode)
                        {
                            dbContext.PreviewConfigurationSystems.Add(new PreviewConfigurationSystem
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
                            var configSystem = allConfigurationSystemText.FirstOrDefault(s => s.Key == setting.Key);

                            if (configSystem == null)
                            {
                                configSystem = new ConfigurationSystem {
                                    Key = setting.Key,
                                    Group = group
                                };

                                dbContext.ConfigurationSystems.Add(configSystem);
                            }

                            configSystem.Value = setting.Value;
                            configSystem.AdditionalValue = setting.AdditionalValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike fields, texts are not filtered by lock state. Every key and language pair is
        /// either added as a preview row or upserted into the group's tracked live rows.
        /// </summary>
        private async Task SaveConfigurationTexts(string group, List<ConfigurationSystemTextEdit> configurationTexts, bool isPreviewMode, string personID)
        {
            if (configurationTexts?.Count > 0)
            {
                var allConfigurationSystemText = await dbContext.ConfigurationSystemTexts.Where(g => g.Group == group).ToListAsync();

                foreach (var text in configurationTexts)
                {
                    foreach (var language in text.ValueByLanguage)
                    {
                        if (isPreviewMode)
                        {
                            dbContext.PreviewConfigurationSystemTexts.Add(new PreviewConfigurationSystemText
                            {
                                Value = language.Value,
                                PersonID = personID,
                                Key = text.Key,
                                Group = group,
                                IsEnabled = text.IsEnabled,
                                Language = language.Key
                            });
                        }
                        else
                        {
                            // Matched on key and language within the group. Each language row gets
                            // the text-level IsEnabled flag.
                            var configSystem = allConfigurationSystemText.FirstOrDefault(s => s.Key == text.Key && s.Language == language.Key);

                            if (configSystem == null)
                            {
                                configSystem = new ConfigurationSystemText {
                                    Group = group,
                                    Key = text.Key,
                                    Language = language.Key,
                                };

                                dbContext.ConfigurationSystemTexts.Add(configSystem);
                            }

                            configSystem.Value = language.Value;
                            configSystem.IsEnabled = text.IsEnabled;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlocks the host and visitor menus once the receptionist configuration is saved
        /// </summary>
        /// <returns>Result</returns>
        public async Task<ResultModel> UnlockMenuHostAndVisitorAsync(string group)
        {
            // Only the receptionist group changes anything. Any other group returns success
            // without writing. The first ReceptionistFirstSave row found, in any group, is set to
            // "1" and saved at once, apart from SetConfigurationSystemAsync's own save.
            try
            {
                if (group == "receptionist")
                {
                    var configurationSystem = await dbContext.ConfigurationSystems.Where(ff => ff.Key == "ReceptionistFirstSave").FirstOrDefaultAsync();

                    configurationSystem.Value = "1";

                    await dbContext.SaveChangesAsync();
                }
                
                return ResultModel.SuccessResult(ErrorCode.NoError);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel.FailureResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        /// <summary>
        /// Gets the preview role in configuration
        /// </summary>
        /// <returns>Preview role, or null if preview mode is not active</returns>
        public async Task<ResultModel<UserRoleEnum?>> GetPreviewConfigurationRoleAsync(string personID)
        {
            try
            {
                // The first PreviewChosenRole row of the person is used. Enum.Parse is
                // case-sensitive and throws on an unknown name, which the catch turns into a
                // failure. A null model means preview mode is not active.
                var setting = await dbContext.PreviewConfigurationSystems.Where(f => f.PersonID == personID && f.Key == "PreviewChosenRole").FirstOrDefaultAsync();

                if (setting != null)
                {
                    return ResultModel<UserRoleEnum?>.SuccessModelResult((UserRoleEnum)Enum.Parse(typeof(UserRoleEnum), setting.Value));
                }

                return ResultModel<UserRoleEnum?>.SuccessModelResult(null);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<UserRoleEnum?>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        /// <summary>
        /// Close Preview mode
        /// </summary>
        /// <returns>Result</returns>
        public async Task<ResultModel> ClosePreviewModeAsync(string personID)
        {
            try
            {
                // Removes every preview field and text row of the person, including the role and
                // redirect markers. Afterwards GetPreviewConfigurationRoleAsync returns null and
                // reads show only live data.
                var settings = await dbContext.PreviewConfigurationSystems.Where(f => f.PersonID == personID).ToListAsync();
                var settingsText = await dbContext.PreviewConfigurationSystemTexts.Where(f => f.PersonID == personID).ToListAsync();

                dbContext.RemoveRange(settings);
                dbContext.RemoveRange(settingsText);

                await dbContext.SaveChangesAsync();

                return ResultModel.SuccessResult(ErrorCode.NoError);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<UserRoleEnum?>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        /// <summary>
        /// Change Role Preview mode
        /// </summary>
        /// <returns>Result</returns>
        public async Task<ResultModel> ChangeRolePreviewModeAsync(UserRoleEnum role, string personID)
        {
            try
            {
                var settings = await dbContext.PreviewConfigurationSystems.Where(f => f.PersonID == personID && f.Key == "PreviewChosenRole").ToListAsync();

                // The role is changed, in every marker row, only when preview mode is active;
                // otherwise the call does nothing and still reports success.
                if (settings.Count > 0)
                {
                    // Stored as the enum name, the form GetPreviewConfigurationRoleAsync parses
                    // back.
                    settings.ForEach(setting => setting.Value = role.ToString());
                    await dbContext.SaveChangesAsync();
                }

                return ResultModel.SuccessResult(ErrorCode.NoError);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<UserRoleEnum?>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        /// <summary>
        /// Get Legal Document
        /// </summary>
        /// <param name="documentType">Document Type</param>
        public async Task<ResultModel<FileData>> GetLegalDocumentAsync(LegalDocumentTypeEnum documentType, bool withFileValue = true)
        {
            try
            {
                // Picks one active version of the type; the query sets no order. The content type
                // is fixed to PDF and the version number travels in Comment. File bytes are
                // included only when withFileValue is true.
                var legalDocument = await dbContext.LegalDocuments.AsNoTracking().Where(ff => ff.LegalDocumentTypeID == (int)documentType
                                                                                          && ff.IsActiveVersion)
                                                                                         .Select(file => new FileData(new Data.Models.File { 
                                                                                                 FileID = file.LegalDocumentID,
                                                                                                 LegalDocumentID = file.LegalDocumentID,
                                                                                                 ContentType = "application/pdf",
                                                                                                 Comment = file.VersionNumber,
                                                                                                 CreationDate = file.CreationDate,
                                                                                                 OriginalName = file.Name,
                                                                                                 FileValue = withFileValue ? file.FileValue: null
                                                                                             }, withFileValue))
                                                                                         .FirstOrDefaultAsync();

                // A missing document is logged at trace level only. It is returned as a failure
                // flagged IsNotFound, with no error code.
                if (legalDocument == null)
                {
                    var msg = $"Document {documentType} not found";
                    Logger.LogTrace(msg);
                    var notFoundResult = ResultModel<FileData>.FailureModelResult();
                    notFoundResult.IsNotFound = true;
                    return notFoundResult;
                }

                return ResultModel<FileData>.SuccessModelResult(legalDocument);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<FileData>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }
        
        /// <summary>
        /// Set Legal Document
        /// </summary>
        /// <param name="file">File to save</param>
        /// <param name="documentName">Document name</param>
        /// <param name="documentType">Document type</param>
        public async Task<ResultModel> SetLegalDocumentAsync(IFormFile file, string documentName, LegalDocumentTypeEnum documentType)
        {
            try
            {
                // A non-empty file adds a new active version and deactivates the previous ones. A
                // missing or empty file only renames the current active version.
                if(file != null && file.Length > 0)
                {
                    // Projects stubs carrying only the ID and version number, so file contents are
                    // not loaded.
                    var oldLegalDocuments = await dbContext.LegalDocuments.Where(ff => ff.LegalDocumentTypeID == (int)documentType && ff.IsActiveVersion)
                                                                           .Select(item => new LegalDocument() { LegalDocumentID = item.LegalDocumentID, VersionNumber = item.VersionNumber})
                                                                           .ToListAsync();
                    
                    oldLegalDocuments.ForEach(item =>
                    {
                        // Attach tracks each stub as unchanged. Marking IsActiveVersion as
                        // modified writes only that column, taking the stub's unset value, false.
                        dbContext.LegalDocuments.Attach(item).Property(x => x.IsActiveVersion).IsModified = true;
                    });
                    
                    // The first upload of a type gets "0"; otherwise the highest active version
                    // plus one, so "3" becomes "4".
                    string newVersion = oldLegalDocuments.Count > 0 ? GetNewVersionNumber(oldLegalDocuments) : "0";

                    dbContext.Add(new LegalDocument
                    {
                        CreationDate = DateTimeOffset.UtcNow,
                        IsActiveVersion = true,
                        LegalDocumentID = Guid.NewGuid(),
                        LegalDocumentTypeID = (int)documentType,
                        Name = documentName,
                        VersionNumber = newVersion,
                        FileValue = file.SaveAs()
                    });

                    // Deactivation and the new row are committed in one call.
                    await dbContext.SaveChangesAsync();
                }
                else
                {
                    // A stub with only the ID and the new name, attached with just Name marked
                    // modified, gives a one-column update of the first active version found.
                    var legaldocument = await dbContext.LegalDocuments.Where(ff => ff.LegalDocumentTypeID == (int)documentType && ff.IsActiveVersion)
                                                                       .Select(item => new LegalDocument() { LegalDocumentID = item.LegalDocumentID, Name = documentName})
                                                                       .FirstOrDefaultAsync();

                    dbContext.LegalDocuments.Attach(legaldocument).Property(x => x.Name).IsModified = true;

                    await dbContext.SaveChangesAsync();
                }    
      
                return ResultModel.SuccessResult(ErrorCode.NoError);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel.FailureResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        private static string GetNewVersionNumber(List<LegalDocument> oldLegalDocuments)
        {
            var lastVersion = oldLegalDocuments.Max(a => a.VersionNumber);
            // int.Parse throws FormatException on a non-numeric version, which the caller's catch
            // turns into a failure.
            var newVersion = (int.Parse(lastVersion) + 1).ToString();
            return newVersion;
        }

        /// <summary>
        /// Get Setting By Key
        /// </summary>
        /// <returns>Setting Value</returns>
        public async Task<T> GetSettingAsync<T>(Guid settingID)
        {
            // Value holds UTF-8 JSON bytes written by SetSettingAsync. A missing row or null value
            // returns default(T), for example null or 0. Unlike the other methods, exceptions here
            // reach the caller.
            var setting = await dbContext.Settings.Where(ff => ff.SettingID == settingID).FirstOrDefaultAsync();

            if(setting == null || setting.Value == null)
            {
                return default;
            }

            return System.Text.Json.JsonSerializer.Deserialize<T>(setting.Value);
        }

        /// <summary>
        /// Set Setting By Key
        /// </summary>
        public async Task<ResultModel> SetSettingAsync(Guid settingID, object value)
        {
            try
            {
                var setting = await dbContext.Settings.Where(ff => ff.SettingID == settingID).FirstOrDefaultAsync();

                if(setting == null)
                {
                    setting = new Data.Models.Setting
                    {
                        SettingID = settingID
                    };

                    dbContext.Settings.Add(setting);
                }

                if(value == null)
                {
                    setting.Value = null;
                }
                else
                {
                    // Serialized with the runtime type rather than object, so members of the
                    // concrete type are written. A null value is stored as null and reads back as
                    // default.
                    setting.Value = System.Text.Json.JsonSerializer.SerializeToUtf8Bytes(value, value.GetType());
                }

                await dbContext.SaveChangesAsync();
                return ResultModel.SuccessResult(ErrorCode.NoError);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel.FailureResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        /// <summary>
        /// dateTimeTemplate
        /// </summary>
        /// <param name="role">role</param>
        /// <param name="personID">person ID</param>
        /// <param name="cultureInfo">cultureInfo</param>
        public async Task<string> GetDateTimeTemplate(UserRoleEnum? role, string personID, CultureInfo cultureInfo)
        {
            // Uses the role's configuration fields, in which language entries are keyed by culture
            // name.
            var result = await GetConfigurationSystemByRoleAsync(role, personID);
            return GetDateTimeTemplate(result.Model, cultureInfo);
        }

        /// <summary>
        /// dateTimeTemplate
        /// </summary>
        /// <param name="fieldAccess">fieldAccess</param>
        /// <param name="cultureInfo">cultureInfo</param>
        public string GetDateTimeTemplate(Dictionary<string, ConfigurationSystemByGroup> fieldAccess, CultureInfo cultureInfo)
        {
            // Looks up the entry for the exact culture name, for example "fr-FR", and falls back
            // to "en-US". A KeyNotFoundException is thrown if neither key exists.
            if (!fieldAccess.TryGetValue(cultureInfo.Name, out ConfigurationSystemByGroup language))
            {
                language = fieldAccess["en-US"];
            }
            
            var languageObj = JsonConvert.DeserializeObject<Language>(language.Value);
            // The stored value is JSON for a Language. Every " a" in the time template becomes the
            // .NET AM/PM specifier " tt". For example, "MM/dd/yyyy" and "hh:mm a" give "MM/dd/yyyy
            // hh:mm tt".
            return $"{languageObj.Templates.DateTemplate} {languageObj.Templates.TimeTemplate.Replace(" a", " tt")}";
        }
    }
}
