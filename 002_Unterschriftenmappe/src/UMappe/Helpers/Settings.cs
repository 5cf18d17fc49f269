/*
 * Persists app settings in the Xamarin.Essentials Preferences store, using each property's own
 * name, via nameof, as its storage key, so renaming a property leaves values saved under the old
 * name unread. Simple values are stored directly. Branding, License, MigrationData, Killswitch and
 * LastLMSRequest are stored as Newtonsoft JSON strings and deserialized on every read; a missing
 * or unparsable value yields null or a default DateTime, and a JsonException is traced.
 * UsePushMessages and IsImproveAppEnabled resolve the configuration manager from the Prism
 * container and always read false in the local development environment. Changing UsePushMessages
 * raises PushMessagesEnabled.
 */
using Newtonsoft.Json;
using Prism;
using Prism.Ioc;
using System;
using UMappe.Configuration;
using UMappe.Entities;
using UMappe.Services.FKP.Models;
using Xamarin.Essentials;

namespace UMappe.Helpers
{
  public static class Settings
  {
    /// <summary>
    /// Raised only by the UsePushMessages setter, and only when the new value differs from what the
    /// getter returned before the write. The sender is the current Prism application and the
    /// argument is the new value.
    /// </summary>
    public static event EventHandler<bool> PushMessagesEnabled;

    public static bool ShowErrorDetails
    {
      get { return Preferences.Get(nameof(ShowErrorDetails), false); }
      set { Preferences.Set(nameof(ShowErrorDetails), value); }
    }

    /// <summary>
    /// Reads 0 until first written; nothing in this class increments or resets it, so callers own
    /// its counting.
    /// </summary>
    public static int FalsePasswordCounter
    {
      get { return Preferences.Get(nameof(FalsePasswordCounter), 0); }
      set { Preferences.Set(nameof(FalsePasswordCounter), value); }
    }

    public static int FalseEUPasswordCounter
    {
      get { return Preferences.Get(nameof(FalseEUPasswordCounter), 0); }
      set { Preferences.Set(nameof(FalseEUPasswordCounter), value); }
    }

    public static bool UseBiometricAuth
    {
      get { return Preferences.Get(nameof(UseBiometricAuth), false); }
      set { Preferences.Set(nameof(UseBiometricAuth), value); }
    }

    public static bool UseBiometricAuthForAuthPassword
    {
      get { return Preferences.Get(nameof(UseBiometricAuthForAuthPassword), false); }
      set { Preferences.Set(nameof(UseBiometricAuthForAuthPassword), value); }
    }

    public static bool UsePushMessages
    {
      get
      {
        // Resolved on every read, so this needs a running Prism application with a container. If
        // the resolved object is not an IConfigManager, the as cast gives null,
        // environment?.Environment is then null (not LocalDevelopment), and the stored preference
        // is returned.
        var environment = Prism.PrismApplicationBase.Current.Container.Resolve(typeof(IConfigManager)) as IConfigManager;
        return environment?.Environment != PlatformSpecific.Configuration.SupportedEnvironments.LocalDevelopment
          ? Preferences.Get(nameof(UsePushMessages), false)
          : false;
      }
      set
      {
        // Compares against the effective getter value, not the raw stored value. Example outside
        // local development: stored false, set true raises the event with true, and setting true
        // again raises nothing. The new value is written in both cases.
        bool generateEvent = UsePushMessages != value;
        Preferences.Set(nameof(UsePushMessages), value);

        if (!generateEvent)
          return;

        // Copying the delegate to a local first means a subscriber removed between the null check
        // and the call cannot cause a null invocation.
        var handler = PushMessagesEnabled;
        if (handler == null)
          return;

        handler(Prism.PrismApplicationBase.Current, value);
      }
    }

    public static bool EnableRefreshOnAppStart
    {
      get { return Preferences.Get(nameof(EnableRefreshOnAppStart), false); }
      set { Preferences.Set(nameof(EnableRefreshOnAppStart), value); }
    }

    public static bool FirstVisitSinceSleep
    {
      get { return Preferences.Get(nameof(FirstVisitSinceSleep), false); }
      set { Preferences.Set(nameof(FirstVisitSinceSleep), value); }
    }

    #region Lizenzen
    /// <summary>
    /// An empty string, not null, is returned when no client id has been stored.
    /// </summary>
    public static string ClientId
    {
      get { return Preferences.Get(nameof(ClientId), string.Empty); }
      set { Preferences.Set(nameof(ClientId), value); }
    }

    public static bool HasDisplayedBiometricAuthentication

    {
      get { return Preferences.Get(nameof(HasDisplayedBiometricAuthentication), false); }
      set { Preferences.Set(nameof(HasDisplayedBiometricAuthentication), value); }
    }

    public static string BrandingBLZ
    {
      get { return Preferences.Get(nameof(BrandingBLZ), string.Empty); }
      set { Preferences.Set(nameof(BrandingBLZ), value); }
    }

    public static Branding Branding
    {
      // Returns null both when nothing is stored and when the stored JSON cannot be parsed. Only
      // JsonException is caught, so other exceptions from deserialization propagate to the caller.
      get
      {
        string brandingJson = Preferences.Get(nameof(Branding), string.Empty);
        if (!string.IsNullOrEmpty(brandingJson))
        {
          try
          {
            return JsonConvert.DeserializeObject<Branding>(brandingJson);
          }
          catch (JsonException e)
          {
            Diagnostics.Trace.TraceInformation(
            $"Exception in {nameof(Settings)}.{nameof(License)}",
            new System.Collections.Generic.Dictionary<string, string>
            {
              { "Message", e.Message },
              { "Source", e.Source },
              { "StackTrace", e.StackTrace }
            });
            return null;
          }
        }
        return null;
      }
      set
      {
        // Assigning null stores the JSON text "null", which reads back as null but keeps the key
        // present; RemoveBranding deletes the key instead.
        var json = JsonConvert.SerializeObject(value);
        Preferences.Set(nameof(Branding), json);
      }
    }

    public static License License
    {
      get
      {
        string licenseJson = Preferences.Get(nameof(License), string.Empty);
        if (!string.IsNullOrEmpty(licenseJson))
        {
          try
          {
            // Same round trip as Branding: null for a missing key, a parse failure, or a stored
            // JSON "null".
            return JsonConvert.DeserializeObject<License>(licenseJson);
          }
          catch (JsonException e)
          {
            Diagnostics.Trace.TraceInformation(
            $"Exception in {nameof(Settings)}.{nameof(License)}",
            new System.Collections.Generic.Dictionary<string, string>
            {
              { "Message", e.Message },
              { "Source", e.Source },
              { "StackTrace", e.StackTrace }
            });
            return null;
          }
        }
        return null;
      }
      set
      {
        var json = JsonConvert.SerializeObject(value);
        Preferences.Set(nameof(License), json);
      }
    }

    // lokale Lizenzdaten
    public static DateTime TrialLicenseStartDate
    {
      // DateTime.MinValue stands for "never set", since it is the default passed to
      // Preferences.Get.
      get { return Preferences.Get(nameof(TrialLicenseStartDate), DateTime.MinValue); }
      set { Preferences.Set(nameof(TrialLicenseStartDate), value); }
    }

    public static MigrationData MigrationData
    {
      get
      {

        string dataJson = Preferences.Get(nameof(MigrationData), string.Empty);
        if (!string.IsNullOrEmpty(dataJson))
        {
          try
          {
            // Deserialized afresh on each access, so changing the returned object does not persist
            // until it is assigned back through the setter.
            return JsonConvert.DeserializeObject<MigrationData>(dataJson);
          }
          catch (JsonException e)
          {
            Diagnostics.Trace.TraceInformation(
            $"Exception in {nameof(Settings)}.{nameof(MigrationData)}",
            new System.Collections.Generic.Dictionary<string, string>
            {
              { "Message", e.Message },
              { "Source", e.Source },
              { "StackTrace", e.StackTrace }
            });
            return null;
          }
        }
        return null;
      }
      set
      {
        var json = JsonConvert.SerializeObject(value);
        Preferences.Set(nameof(MigrationData), json);
      }
    }

    public static Killswitch Killswitch
    {
      get
      {
        // A missing or unparsable value reads as null, so callers cannot tell "never fetched" from
        // "corrupt".
        string wert = Preferences.Get(nameof(Killswitch), string.Empty);
        if (!string.IsNullOrEmpty(wert))
        {
          try
          {
            return JsonConvert.DeserializeObject<Killswitch>(wert);
          }
          catch (JsonException e)
          {
            Diagnostics.Trace.TraceInformation(
            $"Exception in {nameof(Settings)}.{nameof(Killswitch)}",
            new System.Collections.Generic.Dictionary<string, string>
            {
              { "Message", e.Message },
              { "Source", e.Source },
              { "StackTrace", e.StackTrace }
            });
            return null;
          }
        }
        return null;
      }
      set
      {
        string jsonvalue = JsonConvert.SerializeObject(value);
        Preferences.Set(nameof(Killswitch), jsonvalue);
      }
    }

    /// <summary>
    /// Reads 0 until written.
    /// </summary>
    public static int KillswitchNotAvailableCount
    {
      get { return Preferences.Get(nameof(KillswitchNotAvailableCount), 0); }
      set { Preferences.Set(nameof(KillswitchNotAvailableCount), value); }
    }

    public static DateTime LastLMSRequest
    {
      // Unlike the other dates here, this one is kept as a JSON string rather than through the
      // DateTime overload of Preferences. Absent or unparsable values give new DateTime(), which
      // equals DateTime.MinValue.
      get
      {
        string wert = Preferences.Get(nameof(LastLMSRequest), string.Empty);
        if (!string.IsNullOrEmpty(wert))
        {
          try
          {
            return JsonConvert.DeserializeObject<DateTime>(wert);
          }
          catch (JsonException e)
          {
            Diagnostics.Trace.TraceInformation(
               $"Exception in {nameof(Settings)}.{nameof(LastLMSRequest)}",
               new System.Collections.Generic.Dictionary<string, string>
               {
              { "Message", e.Message },
              { "Source", e.Source },
              { "StackTrace", e.StackTrace }
               });
            return new DateTime();
          }
        }
        return new DateTime();
      }

      set
      {
        // Newtonsoft writes a DateTime as a quoted ISO 8601 string, which
        // DeserializeObject<DateTime> in the getter parses back.
        string jsonvalue = JsonConvert.SerializeObject(value);
        Preferences.Set(nameof(LastLMSRequest), jsonvalue);
      }
    }

    public static bool MigrationNecessary
    {
      get { return Preferences.Get(nameof(MigrationNecessary), false); }
      set { Preferences.Set(nameof(MigrationNecessary), value); }
    }

    public static bool ShowMigrationNecessary
    {
      // Defaults to true, unlike the other migration flags, so the migration notice counts as
      // pending until it is explicitly set false.
      get { return Preferences.Get(nameof(ShowMigrationNecessary), true); }
      set { Preferences.Set(nameof(ShowMigrationNecessary), value); }
    }

    public static bool MigrationFinished
    {
      get { return Preferences.Get(nameof(MigrationFinished), false); }
      set { Preferences.Set(nameof(MigrationFinished), value); }
    }

    public static bool DontRemindMigrationInOldApp
    {
      get { return Preferences.Get(nameof(DontRemindMigrationInOldApp), false); }
      set { Preferences.Set(nameof(DontRemindMigrationInOldApp), value); }
    }

    public static void RemoveBranding()
    {
      // Removing the key makes the Branding getter return null through its empty-string branch.
      Preferences.Remove(nameof(Branding));
    }

    public static void RemoveLicense()
    {
      // After this call the License getter returns null, the same as for a license that was never
      // stored.
      Preferences.Remove(nameof(License));
    }
    #endregion Lizenzen

    /// <summary>
    /// Aktuelle Sprache.
    /// </summary>
    public static string Language
    {
      // Null until a language has been written.
      get { return Preferences.Get(nameof(Language), default(string)); }
      set { Preferences.Set(nameof(Language), value); }
    }

    /// <summary>
    /// Zeitraum, der zwischen zwei Lock-Kommandos benötigt wird.
    /// </summary>
    public static int LockTime
    {
      // Defaults to 300 (5 * 60) when unset; the unit is whatever the callers use.
      get { return Preferences.Get(nameof(LockTime), 5 *  60); }
      set { Preferences.Set(nameof(LockTime), value); }
    }

    /// <summary>
    /// Die Zeit zu der automatisch ausgeloggt wird.
    /// </summary>
    public static DateTime AutoLogoutTime
    {
      // DateTime.MinValue when no logout time has been stored.
      get { return Preferences.Get(nameof(AutoLogoutTime), DateTime.MinValue); }
      set { Preferences.Set(nameof(AutoLogoutTime), value); }
    }

    /// <summary>
    /// Der aktuell genutzte FCM Token.
    /// </summary>
    public static string FCMToken
    {
      get
      {
        return Preferences.Get(nameof(FCMToken), default(string));
      }
      set
      {
        Preferences.Set(nameof(FCMToken), value);
      }
    }

    /// <summary>
    /// Die Kennung des Geräts.
    /// </summary>
    public static string DeviceIdentifier
    {
      get
      {
        return Preferences.Get(nameof(DeviceIdentifier), default(string));
      }
      set
      {
        Preferences.Set(nameof(DeviceIdentifier), value);
      }
    }

    /// <summary>
    /// Liefert die Identifikation der letzten erfolgreichen Lizenzabfrage.
    /// </summary>
    public static string PurchaseID
    {
      get
      {
        return Preferences.Get(nameof(PurchaseID), default(string));
      }
      set
      {
        Preferences.Set(nameof(PurchaseID), value);
      }
    }

    /// <summary>
    /// Das Datum der Installation.
    /// </summary>
    public static DateTime InstallationDate
    {
      get { return Preferences.Get(nameof(InstallationDate), DateTime.MinValue); }
      set { Preferences.Set(nameof(InstallationDate), value); }
    }

    /// <summary>
    /// Wird im Versionscheck gesetzt, um die Anfrage ggfs nicht immer wieder neu stellen zu müssen,
    /// bis die anfängliche 30-Tagefrist abgelaufen ist.
    /// </summary>
    public static DateTime FirstLicenseDate
    {
      get { return Preferences.Get(nameof(FirstLicenseDate), DateTime.MinValue); }
      set { Preferences.Set(nameof(FirstLicenseDate), value); }
    }

    /// <summary>
    /// Soll die App verbessert werden?
    /// </summary>
    public static bool IsImproveAppEnabled
    {
      get
      {
        var environment = Prism.PrismApplicationBase.Current.Container.Resolve(typeof(IConfigManager)) as IConfigManager;
        // Same gate as UsePushMessages: any value set in local development is stored, but it is
        // only returned outside that environment. No event is raised on change.
        return environment?.Environment != PlatformSpecific.Configuration.SupportedEnvironments.LocalDevelopment
          ? Preferences.Get(nameof(IsImproveAppEnabled), false)
          : false;
      }
      set => Preferences.Set(nameof(IsImproveAppEnabled), value);
    }

    /// <summary>
    /// Das Gerätemodell.
    /// </summary>
    public static string DeviceModel
    {
      get { return Preferences.Get(nameof(DeviceModel), default(string)); }
      set { Preferences.Set(nameof(DeviceModel), value); }
    }

    /// <summary>
    /// Gibt an, ob die App das erste Mal gestartet wird oder nicht.
    /// </summary>
    public static bool IsFirstStart
    {
      // True until some caller writes false, so the first read after install, or after Clear,
      // reports a first start.
      get { return Preferences.Get(nameof(IsFirstStart), true); }
      set { Preferences.Set(nameof(IsFirstStart), value); }
    }

    /// <summary>
    /// Die FKP-Nonce.
    /// </summary>
    public static string FKPNonce
    {
      get { return Preferences.Get(nameof(FKPNonce), default(string)); }
      set { Preferences.Set(nameof(FKPNonce), value); }
    }

    /// <summary>
    /// Gibt an, ob FKP nur zur Unterschriftenmappe markeirte Vorgänge anzeigen soll.
    /// </summary>
    public static bool FKPShowOnlyMarked
    {
      get { return Preferences.Get(nameof(FKPShowOnlyMarked), false); }
      set { Preferences.Set(nameof(FKPShowOnlyMarked), value); }
    }

    /// <summary>
    /// Gibt an, ob der Nutzer den FKP-Vorgangsmarkierungsmodus gewechselt hat.
    /// </summary>
    public static bool FKPShowOnlyMarkedChanged
    {
      get { return Preferences.Get(nameof(FKPShowOnlyMarkedChanged), false); }
      set { Preferences.Set(nameof(FKPShowOnlyMarkedChanged), value); }
    }

    /// <summary>
    /// Entfernt einen bestimmten Wert aus den gesetzten Preferences.
    /// </summary>
    /// <param name="key"></param>
    public static void Remove(string key)
    {
      // Because keys are property names, passing nameof(Settings.X) resets property X to its
      // getter default; for example, removing "IsFirstStart" makes it read true again.
      Preferences.Remove(key);
    }

    /// <summary>
    /// Entfernt alle Werte aus den gesetzten Preferences.
    /// </summary>
    public static void Clear()
    {
      // Empties the default preferences store, so every property above reverts to its getter
      // default, such as ShowMigrationNecessary and IsFirstStart back to true and the JSON-backed
      // ones to null.
      Preferences.Clear();
    }
  }

  /// <summary>
  /// Holds a start parameter only in a static field in memory; unlike Settings it is not written to
  /// Preferences, so it is lost when the process ends.
  /// </summary>
  public class StartParams
  {
    public static string OrdersPageViewModelSelectedOriginByNotification { get; set; }
  }
}
