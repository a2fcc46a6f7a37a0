using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using LinqToDB;
using LinqToDB.Mapping;
using GarlaLio.FrameworkExtensions;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.WpSettings;

/// <summary>
/// Aufgabe dieser Klasse ist es, einen performanten Zugriff auf die DB zu gewährleisten.
/// Die DB kann nämlich bei jedem einzelnen Zugriff auf die entsprechenden Einstellungen zugreifen.
/// Um dies so performant wie möglich zu gestalten, werden alle Einstellungen im Speicher abgelegt, wenn sie das 
/// erste Mal benötigt werden. Danach wird gezielt auf die jeweilige Einstellung direkt im Speicher zugegriffen.
/// </summary>
public partial class WpSettingsManager
{
    #region Einstellungen, die nichts mit einem WpDokument zu tun haben

    /// <summary>
    /// Diese Methode ermittelt die gesuchte Einstellung, die nichts mit einem Formatierungsobjekt zu tun hat.
    /// Im Gegensatz zu den Einstellungen der Formatierungsobjekten sind diese Einstellungen genau einmal im 
    /// System vorhanden, oder werden von der entsprechenden Anwendung zur Verfügung gestellt. Ein Beispiel für die Anwendung könnte die Einstellung sein,
    /// ob die Taste F5 den Kartenreiter Druck/Export unmittelbar anzeigen soll.
    /// Die Anwendungseinstellungen würden sich für ausgewählte Jahresabschlüsse unterscheiden, die Einstellung, 
    /// ob der Kartenreiter Druck/Export unmittelbar angezeigt wird, jedoch nicht.
    /// </summary>
    /// <param name="propertyName">Name der Eigenschaft, nachdem gesucht werden soll</param>
    /// <param name="jap">Jahresabschluss, in dessen Kontext die Suche stattfindet</param>
    /// <returns></returns>
    public WpSetting GetJapSetting(string propertyName, Jahresabschluss jap = null)
    {
        // When no statement is passed, the currently loaded one is used. CurrentJahresabschluss must not be null
        // here, or jap.Id throws.
        if (jap == null) jap = CurrentJahresabschluss;

        var result = settings.FirstOrDefault(wps => wps.DomainType == DomainType.Jahresabschluss &&
                                                    wps.DomainId == jap.Id && wps.Name == propertyName);

        // A missing setting is created marked new (SaveAll inserts it) and added to the cache, so the
        // next lookup with the same name and statement returns this same instance.
        if (result == null)
        {
            result = new WpSetting
            {
                Name = propertyName,
                DomainType = DomainType.Jahresabschluss,
                DomainId = jap.Id,
                EntityState = GarlaLio.DataAccess.DataModels.Utils.EntityState.New
            };
            settings.Add(result);
        }

        return result;
    }

    #endregion

    #region Einstellungen, die etwas mit einem WpDokument zu tun haben

    /// <summary>
    /// Diese Methode ermittelt die gesuchte Einstellung, die zu einem Formatierungsobjekt gehört.
    /// Im Gegensatz zu den sonstigen Einstellungen sind diese Einstellungen jeweils für die 
    /// Folgenden Objekte des angegebenen Jahresabschlusses möglich:
    /// <br/>- DOCUMENT,
    /// <br/>- KOPFENTRY,
    /// <br/>- FUSSENTRY
    /// <br/>- CELL
    /// <br/>- ENTRY.
    /// <br/>- JAHRESABSCHLUSS
    /// Ein Beispiel für die Anwendung dieser Einstellungen ist der Hintergrund eines Elementes. 
    /// Diese Hintergrundfarbe kann sich für die einzelnen Zeilen eines Formatierungsobjekts unterscheiden,
    /// aber natürlich auch zwischen Kopfzeilen und Fusszeilen, Tabellen und Formatierungsobjekten.
    /// </summary>
    /// <param name="propertyName">Wird zur Identifikation der Einstellung benötigt</param>
    /// <param name="correspondingDocument">Das Formatierungsobjekt, für das die gesuchte Einstellung gilt</param>
    /// <param name="isNumberedSetting">true, wenn es sich bei der Einstellung um einen nummerierten String handelt (siehe Kapitel 7) </param>
    /// <returns>Die gesuchte Einstellung</returns>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public WpSetting GetWpDocumentSetting(string propertyName,
        WpDocument correspondingDocument, bool isNumberedSetting)
    {
        WpSetting result = null;
        // Without a loaded annual statement nothing can own the setting, so callers get null
        // instead of a new entry.
        if (CurrentJahresabschluss == null) return null;

        if (correspondingDocument == null)
            return null;

        // A match needs only the document ID and the property name. The domain type is not part of
        // the search, although new entries are created with DomainType.WpDocument.
        result = settings.FirstOrDefault(wps => wps.DomainId == correspondingDocument.Id
                                                && wps.Name == propertyName);
        if (result == null)
        {
            var wpSetting = new WpSetting
            {
                Name = propertyName,
                DomainType = DomainType.WpDocument,
                DomainId = correspondingDocument.Id,
                EntityState = GarlaLio.DataAccess.DataModels.Utils.EntityState.New
            };
            result = wpSetting;
            settings.Add(result);

            // Listeners are notified before the new setting is mapped to its document, so a
            // handler that calls GetWpDocumentByWpSetting for this setting at this point gets null
            // back.
            OnSettingsChanged();
            // The setting's ID is the key for the reverse lookup in GetWpDocumentByWpSetting, and
            // Add throws if that key is already present.
            documentsById.Add(result.Id, correspondingDocument);
        }

        // The setting is assigned to its document on every call, whether it was found or newly
        // created. This keeps settingsByDocument filled for settings that came from the loaded
        // cache.
        AssignSettingToDocument(result, correspondingDocument);
        return result;
    }


    /// <summary>
    /// Ordnet die Einstellung dem Formatierungsobjekt zu. Ist für das Formatierungsobjekt noch keine Liste vorhanden, wird sie angelegt.
    /// </summary>
    /// <param name="setting">Einstellung, die dem Formatierungsobjekt zugeordnet werden soll</param>
    /// <param name="correspondingDocument">Formatierungsobjekt, zu dem die Einstellung gehört</param>
    private void AssignSettingToDocument(WpSetting setting,
        WpDocument correspondingDocument)
    {
        // FirstOrDefault on the dictionary yields a default pair with a null Value when no list
        // exists for this document yet, so the null check below separates "no list yet" from "list
        // present".
        var pair = settingsByDocument.FirstOrDefault(dn => dn.Key == correspondingDocument.Id);
        var c = pair.Value;
        if (c != null)
        {
            // This keeps each setting at most once per document list, because this method runs on
            // every lookup and not only when a setting is created.
            if (c.Contains(setting))
                return;

            c.Add(setting);
            settingsByDocument[correspondingDocument.Id] = c;
        }
        else
        {
            var list = new List<WpSetting>();

            list.Add(setting);
            c = list;
            settingsByDocument[correspondingDocument.Id] = c;
        }
    }



    /// <summary>
    /// Diese Funktion liefert das Formatierungsobjekt, in dessen Kontext die übergebene Einstellung
    /// genutzt wird.
    /// </summary>
    /// <param name="search">Einstellung, zu der das Formatierungsobjekt gesucht wird</param>
    /// <returns>Das Formatierungsobjekt, in dessen Kontext die übergebene Einstellung genutzt wird</returns>
    public WpDocument GetWpDocumentByWpSetting(WpSetting search)
    {
        WpDocument result;
        // A null setting has no owner, so null is returned rather than a lookup being attempted.
        if (search == null) return null;

        var b = documentsById.TryGetValue(search.Id, out result);
        if (b) return result;

        return null;
    }
    #endregion
    
    #region Prüfungen
/// <summary>
/// Diese Methode überprüft, ob die angegebene Einstellung in der DB vorhanden ist.
/// Wenn dies der Fall ist, ist true als Rückgabewert gewählt.
/// </summary>
/// <param name="propertyName">Name der Eigenschaft, nach der gesucht werden soll</param>
/// <param name="jap">Jahresabschluss, in dessen Kontext gesucht werden soll </param>
/// <returns>true, wenn eine Einstellung mit diesem Namen im angegebenen Jahresabschluss gefunden wird</returns>
    public bool ExistsWpDocumentSetting(string propertyName, Jahresabschluss jap = null)
    {
        if (jap == null) jap = CurrentJahresabschluss;

        return settings.Any(wps => wps.Name == propertyName);
    }

    /// <summary>
    /// Diese Methode überprüft, ob die angegebene Einstellung des Jahresabschlusses vorhanden ist.
    /// </summary>
    /// <param name="propertyName">Name der Eigenschaft, nach der gesucht werden soll</param>
    /// <param name="jap">Jahresabschluss, in dessen Kontext gesucht werden soll </param>
    /// <returns>true, wenn eine Einstellung mit diesem Namen zum angegebenen Jahresabschluss gefunden wird</returns>
    public bool ExistsJapSetting(string propertyName, Jahresabschluss jap = null)
    {
        if (jap == null) jap = CurrentJahresabschluss;

        return settings.Any(wps => wps.DomainType == DomainType.Jahresabschluss &&
                                   wps.DomainId == jap.Id && wps.Name == propertyName);
    }
    
    #endregion
        
    #region Werte etwas exakter einstellen
    /// <summary>
    /// Lösche eine Einstellung
    /// </summary>
    /// <param name="domainType">Art des Domainobjektes</param>
    /// <param name="propertyName">Name der Eigenschaft</param>
    /// <param name="domainId">Id des Eigentümers</param>
    public void RemoveSetting(DomainType domainType, string propertyName, Guid domainId)
    {
        // A separate connection is opened for this call and disposed at the end of the method.
        using var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString);
        // The rows are deleted in the database first. If that throws, the cache below is never
        // touched, and memory still matches the data that was not deleted.
        db.WpSettings
            .Where(wps => wps.DomainType == domainType
                          && wps.Name == propertyName
                          && wps.DomainId == domainId)
            .Delete();
        // The same three criteria are applied to the cache so that later lookups do not return the
        // removed setting.
        settings.RemoveAll(wps =>
            wps.DomainType == domainType && wps.Name == propertyName && wps.DomainId == domainId);
    }

    public void RemoveGlobalSettings()
    {
        using var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString);
        // This removes every global setting in one statement, with no filter by annual statement.
        db.WpSettings
            .Where(wps => wps.DomainType == DomainType.Global)
            .Delete();
        // Memory is cleared only after the database delete has completed.
        settings.RemoveAll(wps => wps.DomainType == DomainType.Global);
    }
    #endregion
}
