/*
 * Resolves the text a Utage scenario row shows for a column, choosing between the default-language
 * column and the localized column named LocalizeColumnHeader plus the row's localize key. When
 * music volume is zero or below and the column shares the narration column's key, the localized
 * cell is first overwritten with the NarrationText cell, so later reads return narration text.
 * Outside the default language, an empty localized cell falls back to the default column only
 * under certain build and setting conditions; otherwise the empty value is returned.
 */
using UnityEngine;
using Utage;

namespace Obmelia
{
    public class CustomLanguageManager : LanguageManagerBase
    {
        public override string ParseCellLocalizedText( StringGridRow row, string defaultColumnName )
        {
            // Narration with audible music goes to the swap variant. Its overwrite step needs a
            // volume at or below zero, so on this path that step never runs.
            if( defaultColumnName == ScenarioParamter.NarrationText && Engine.Music.Volume > 0 ) {
                return ParseCellLocalizedTextBySwapDefaultLanguage( row, defaultColumnName );
            } else {
                string localizesKey = ParseCellLocalizesKey( row, defaultColumnName );

                if( localizesKey == ParseCellLocalizesKey(row, ScenarioParamter.NarrationText) ) {
                    if( Engine.Music.Volume <= 0 ) {
                        if( row.HasCell(LocalizeColumnHeader + localizesKey) ) {
                            // This writes into the row itself, so the change stays for every later
                            // read of that row, not just this call.
                            row.Cells[LocalizeColumnHeader + localizesKey] = row.Cells[ScenarioParamter.NarrationText];
                        }
                    }
                }
                
                if( SwitchLanguageState.IsDefaultLanguage( StringGridSheet.Language ) ) {
                    return row.Cells[defaultColumnName];
                } else {
                    string localized = row.Cells[LocalizeColumnHeader + localizesKey];
                    if( string.IsNullOrEmpty( localized ) ) {
                        // The fallback applies when the sheet language lacks localization support,
                        // in debug builds, in the editor, or when DefaultLanguageIfEmpty is set. A
                        // release player with a supported language gets the null or empty value
                        // back.
                        if( !StringGridSheet.IsSupportLocalization( StringGridSheet.Language ) || Debug.isDebugBuild || DefaultLanguageIfEmpty || Application.isEditor ) {
                            localized = row.Cells[defaultColumnName];
                        }
                    }

                    return localized;
                }
            }
        }
        
        public string ParseCellLocalizedTextBySwapDefaultLanguage( StringGridRow row, string defaultColumnName )
        {
            string localizesKey = ParseCellLocalizesKey( row, defaultColumnName );

            if( localizesKey == ParseCellLocalizesKey(row, ScenarioParamter.NarrationText) ) {
                if( Engine.Music.Volume <= 0 ) {
                    if( row.HasCell(LocalizeColumnHeader + localizesKey) ) {
                        row.Cells[LocalizeColumnHeader + localizesKey] = row.Cells[ScenarioParamter.NarrationText];
                    }
                }
            }

            
            if( SwitchLanguageState.IsDefaultLanguage( StringGridSheet.Language ) ) {
                return row.Cells[defaultColumnName];
            } else {
                string localized = row.Cells[LocalizeColumnHeader + localizesKey];
                if( string.IsNullOrEmpty( localized ) ) {
                    if( !StringGridSheet.IsSupportLocalization( StringGridSheet.Language ) || Debug.isDebugBuild || DefaultLanguageIfEmpty || Application.isEditor ) {
                        localized = row.Cells[defaultColumnName];
                    }
                }

                return localized;
            }
        }
        
        /// <summary>
        /// Same lookup without the narration overwrite, so the row is never modified.
        /// </summary>
        public string ParseCellLocalizedTextByNoSwap( StringGridRow row, string defaultColumnName )
        {
            string localizesKey = ParseCellLocalizesKey( row, defaultColumnName );

            if( SwitchLanguageState.IsDefaultLanguage( StringGridSheet.Language ) ) {
                return row.Cells[defaultColumnName];
            } else {
                string localized = row.Cells[LocalizeColumnHeader + localizesKey];
                if( string.IsNullOrEmpty( localized ) ) {
                    if( !StringGridSheet.IsSupportLocalization( StringGridSheet.Language ) || Debug.isDebugBuild || DefaultLanguageIfEmpty || Application.isEditor ) {
                        localized = row.Cells[defaultColumnName];
                    }
                }

                return localized;
            }
        }

        /// <summary>
        /// Returns its argument unchanged.
        /// </summary>
        public string SwapCharactor(string defaultColumnName)
        {
            return defaultColumnName;
        }
        
        
        public override void OnRefreshCurrentLanguage()
        {
            
        }
    }
}
