/*
 * Keeps the converter's options as .NET application settings. Each property reads and writes one
 * named entry through the base indexer, typed by its property type and seeded from its
 * DefaultSettingValue string until a saved value exists. One shared synchronized instance is
 * reached through Default. Save first reassigns every user-scoped entry so that each one is
 * written with a real value. VersionURL is the only application-scoped entry and has no setter.
 */
using System;
using System.Configuration;
using System.Drawing;

namespace PDFToEXEConverter.Properties
{
    /// <summary>
    /// The program's saved options, one user-scoped setting per option.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so its indexer is locked across threads; the instance is
        /// made once, when the class is first used.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        // Mono writes a setting that still holds its default value as an empty value, which reads
        // back as an empty colour or date, so each user setting is set to its value first.
        public override void Save()
        {
            // Application-scoped entries are left alone; only user-scoped ones are reassigned
            // before the base save.
            foreach (SettingsProperty property in Properties)
            {
                if (property.Attributes[typeof(UserScopedSettingAttribute)] != null)
                {
                    this[property.Name] = this[property.Name];
                }
            }
            base.Save();
        }

        [ApplicationScopedSetting, DefaultSettingValue("http://vendor.example/version.txt")]
        public string VersionURL { get { return (string)this["VersionURL"]; } }

        /// <summary>
        /// Every Allow* switch defaults to True, so each feature starts out permitted until it is
        /// turned off.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AllowCopyScreen { get { return (bool)this["AllowCopyScreen"]; } set { this["AllowCopyScreen"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AllowDrawing { get { return (bool)this["AllowDrawing"]; } set { this["AllowDrawing"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AllowExportImages { get { return (bool)this["AllowExportImages"]; } set { this["AllowExportImages"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AllowFullscreen { get { return (bool)this["AllowFullscreen"]; } set { this["AllowFullscreen"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AllowPrinting { get { return (bool)this["AllowPrinting"]; } set { this["AllowPrinting"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AllowSaveImage { get { return (bool)this["AllowSaveImage"]; } set { this["AllowSaveImage"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AllowViewDocumentProperties { get { return (bool)this["AllowViewDocumentProperties"]; } set { this["AllowViewDocumentProperties"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string AboutBoxText { get { return (string)this["AboutBoxText"]; } set { this["AboutBoxText"] = value; } }
        /// <summary>
        /// The viewer compares its AskForPassword attribute with the exact text "True", which is
        /// how a bool prints.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool AskForPassword { get { return (bool)this["AskForPassword"]; } set { this["AskForPassword"] = value; } }
        /// <summary>
        /// In the viewer an empty value is an empty password, so OK with an empty box opens the
        /// slideshow.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string AskForPasswordValue { get { return (string)this["AskForPasswordValue"]; } set { this["AskForPasswordValue"] = value; } }
        /// <summary>
        /// The default string "Black" is converted to Color.Black. The viewer reads its
        /// BackgroundColor attribute as a Win32 colour number, in which black is 0.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("Black")]
        public Color BackgroundColor { get { return (Color)this["BackgroundColor"]; } set { this["BackgroundColor"] = value; } }
        /// <summary>
        /// The viewer plays sound only from an embedded resource whose name ends in
        /// belbenexAudioBackgroundMusic.wav, and it plays it through SoundPlayer.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string BackgroundMusic { get { return (string)this["BackgroundMusic"]; } set { this["BackgroundMusic"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string BackgroundMusicVolume { get { return (string)this["BackgroundMusicVolume"]; } set { this["BackgroundMusicVolume"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool CheckWeek { get { return (bool)this["CheckWeek"]; } set { this["CheckWeek"] = value; } }
        /// <summary>
        /// A decimal keeps fractional durations such as 0.5 exact.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1")]
        public decimal EffectDuration { get { return (decimal)this["EffectDuration"]; } set { this["EffectDuration"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool EmailSlideshow { get { return (bool)this["EmailSlideshow"]; } set { this["EmailSlideshow"] = value; } }
        /// <summary>
        /// The viewer decrypts every page when its EncryptImages attribute is "True", so pages are
        /// encrypted all together or not at all.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool EncryptImages { get { return (bool)this["EncryptImages"]; } set { this["EncryptImages"] = value; } }
        [UserScopedSetting, DefaultSettingValue("[FILENAME]")]
        public string EXEFilename { get { return (string)this["EXEFilename"]; } set { this["EXEFilename"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ExpireAfterTime { get { return (bool)this["ExpireAfterTime"]; } set { this["ExpireAfterTime"] = value; } }
        /// <summary>
        /// The viewer's ExpireAfter limit adds whole days from its second field (times 86400) and
        /// seconds from its third field to the first start. These defaults of 1 day, 1 hour, 1
        /// minute and 1 second come to 86400 + 3661 = 90061 seconds.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1")]
        public int ExpireAfterTimeDays { get { return (int)this["ExpireAfterTimeDays"]; } set { this["ExpireAfterTimeDays"] = value; } }
        [UserScopedSetting, DefaultSettingValue("1")]
        public int ExpireAfterTimeHours { get { return (int)this["ExpireAfterTimeHours"]; } set { this["ExpireAfterTimeHours"] = value; } }
        [UserScopedSetting, DefaultSettingValue("1")]
        public int ExpireAfterTimeMinutes { get { return (int)this["ExpireAfterTimeMinutes"]; } set { this["ExpireAfterTimeMinutes"] = value; } }
        [UserScopedSetting, DefaultSettingValue("1")]
        public int ExpireAfterTimeSeconds { get { return (int)this["ExpireAfterTimeSeconds"]; } set { this["ExpireAfterTimeSeconds"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ExploreDocumentOnFinish { get { return (bool)this["ExploreDocumentOnFinish"]; } set { this["ExploreDocumentOnFinish"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ExtendVideoAudio { get { return (bool)this["ExtendVideoAudio"]; } set { this["ExtendVideoAudio"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int FFMPEG64Bit { get { return (int)this["FFMPEG64Bit"]; } set { this["FFMPEG64Bit"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Height { get { return (int)this["Height"]; } set { this["Height"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int ImageAlign { get { return (int)this["ImageAlign"]; } set { this["ImageAlign"] = value; } }
        /// <summary>
        /// With only the height fixed, the extractor scales the width to keep the page's
        /// proportions.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ImageHeight { get { return (bool)this["ImageHeight"]; } set { this["ImageHeight"] = value; } }
        /// <summary>
        /// Used only while ImageHeight is true.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("768")]
        public int ImageHeightValue { get { return (int)this["ImageHeightValue"]; } set { this["ImageHeightValue"] = value; } }
        /// <summary>
        /// In the viewer, 27 alone turns off automatic advance; this default of 0 advances on a
        /// timer.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int ImageTransition { get { return (int)this["ImageTransition"]; } set { this["ImageTransition"] = value; } }
        /// <summary>
        /// With only the width fixed, the extractor scales the height to keep the page's
        /// proportions; with both fixed, the page is stretched.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ImageWidth { get { return (bool)this["ImageWidth"]; } set { this["ImageWidth"] = value; } }
        /// <summary>
        /// Used only while ImageWidth is true.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1024")]
        public int ImageWidthValue { get { return (int)this["ImageWidthValue"]; } set { this["ImageWidthValue"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool KeepCreationDate { get { return (bool)this["KeepCreationDate"]; } set { this["KeepCreationDate"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool KeepFolderStructure { get { return (bool)this["KeepFolderStructure"]; } set { this["KeepFolderStructure"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool KeepLastModificationDate { get { return (bool)this["KeepLastModificationDate"]; } set { this["KeepLastModificationDate"] = value; } }
        [UserScopedSetting, DefaultSettingValue("en")]
        public string Language { get { return (string)this["Language"]; } set { this["Language"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string LastBackgroundMusic { get { return (string)this["LastBackgroundMusic"]; } set { this["LastBackgroundMusic"] = value; } }
        [UserScopedSetting, DefaultSettingValue("-1")]
        public int Left { get { return (int)this["Left"]; } set { this["Left"] = value; } }
        /// <summary>
        /// The default string is parsed into a 20 point Arial font, which the logo writer uses both
        /// to measure and to draw the text.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("Arial, 20pt")]
        public Font LogoFont { get { return (Font)this["LogoFont"]; } set { this["LogoFont"] = value; } }
        /// <summary>
        /// Becomes the solid brush the logo text is drawn with.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("Black")]
        public Color LogoFontColor { get { return (Color)this["LogoFontColor"]; } set { this["LogoFontColor"] = value; } }
        /// <summary>
        /// Added after alignment, so positive values move the text right and negative values move
        /// it left; large values can push it off the image.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int LogoOffsetX { get { return (int)this["LogoOffsetX"]; } set { this["LogoOffsetX"] = value; } }
        /// <summary>
        /// Positive values move the logo text down and negative values move it up, starting from
        /// its aligned spot.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int LogoOffsetY { get { return (int)this["LogoOffsetY"]; } set { this["LogoOffsetY"] = value; } }
        /// <summary>
        /// The default 8 gives 8 % 3 = 2 and 8 / 3 = 2, which puts the text at the bottom right.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("8")]
        public int LogoPosition { get { return (int)this["LogoPosition"]; } set { this["LogoPosition"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string LogoText { get { return (string)this["LogoText"]; } set { this["LogoText"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LoopBackgroundMusic { get { return (bool)this["LoopBackgroundMusic"]; } set { this["LoopBackgroundMusic"] = value; } }
        /// <summary>
        /// In the viewer, a looping show wraps from the last page to the first; otherwise its timer
        /// stops on the last page.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LoopSlideshow { get { return (bool)this["LoopSlideshow"]; } set { this["LoopSlideshow"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool Maximized { get { return (bool)this["Maximized"]; } set { this["Maximized"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool MaxPrintTimes { get { return (bool)this["MaxPrintTimes"]; } set { this["MaxPrintTimes"] = value; } }
        [UserScopedSetting, DefaultSettingValue("1")]
        public int MaxPrintTimesValue { get { return (int)this["MaxPrintTimesValue"]; } set { this["MaxPrintTimesValue"] = value; } }
        /// <summary>
        /// The viewer's MaxViewTime limit is a total in seconds across all sessions. These defaults
        /// of 1 hour, 1 minute and 1 second come to 3661 seconds.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool MaxReading { get { return (bool)this["MaxReading"]; } set { this["MaxReading"] = value; } }
        [UserScopedSetting, DefaultSettingValue("1")]
        public int MaxReadingHours { get { return (int)this["MaxReadingHours"]; } set { this["MaxReadingHours"] = value; } }
        [UserScopedSetting, DefaultSettingValue("1")]
        public int MaxReadingMinutes { get { return (int)this["MaxReadingMinutes"]; } set { this["MaxReadingMinutes"] = value; } }
        [UserScopedSetting, DefaultSettingValue("1")]
        public int MaxReadingSeconds { get { return (int)this["MaxReadingSeconds"]; } set { this["MaxReadingSeconds"] = value; } }
        /// <summary>
        /// The viewer compares the stored start count with this limit before counting a start. With
        /// a limit of 1, the first start opens and the second is refused, because 1 &gt;= 1.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool MaxViewTimes { get { return (bool)this["MaxViewTimes"]; } set { this["MaxViewTimes"] = value; } }
        [UserScopedSetting, DefaultSettingValue("1")]
        public int MaxViewTimesValue { get { return (int)this["MaxViewTimesValue"]; } set { this["MaxViewTimesValue"] = value; } }
        /// <summary>
        /// In the viewer an empty message shows nothing. The exit message appears only after the
        /// window has closed and the reading time has been saved.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string MessageOnExit { get { return (string)this["MessageOnExit"]; } set { this["MessageOnExit"] = value; } }
        /// <summary>
        /// The viewer shows the start message after all checks pass and before the window opens.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string MessageOnStart { get { return (string)this["MessageOnStart"]; } set { this["MessageOnStart"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int OutputFolderIndex { get { return (int)this["OutputFolderIndex"]; } set { this["OutputFolderIndex"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool PreventModification { get { return (bool)this["PreventModification"]; } set { this["PreventModification"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Price { get { return (string)this["Price"]; } set { this["Price"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool RotateImageEXIF { get { return (bool)this["RotateImageEXIF"]; } set { this["RotateImageEXIF"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ShowAskForPassword { get { return (bool)this["ShowAskForPassword"]; } set { this["ShowAskForPassword"] = value; } }
        /// <summary>
        /// In the viewer, full screen drops the border while the window stays maximized.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ShowFullScreen { get { return (bool)this["ShowFullScreen"]; } set { this["ShowFullScreen"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowMessageOnSucess { get { return (bool)this["ShowMessageOnSucess"]; } set { this["ShowMessageOnSucess"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ShowSplashScreen { get { return (bool)this["ShowSplashScreen"]; } set { this["ShowSplashScreen"] = value; } }
        /// <summary>
        /// In the viewer, 0, 1 and 2 pick Zoom, CenterImage and StretchImage, and any other number
        /// throws when the window is built.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int SizeMode { get { return (int)this["SizeMode"]; } set { this["SizeMode"] = value; } }
        [UserScopedSetting, DefaultSettingValue("White")]
        public Color SplashScreenBackColor { get { return (Color)this["SplashScreenBackColor"]; } set { this["SplashScreenBackColor"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string SplashScreenText { get { return (string)this["SplashScreenText"]; } set { this["SplashScreenText"] = value; } }
        [UserScopedSetting, DefaultSettingValue("Black")]
        public Color SplashScreenTextColor { get { return (Color)this["SplashScreenTextColor"]; } set { this["SplashScreenTextColor"] = value; } }
        /// <summary>
        /// In the viewer, seconds a slide stays become milliseconds with a 1 ms floor, so 3 gives
        /// 3000 ms.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("3")]
        public decimal StayDuration { get { return (decimal)this["StayDuration"]; } set { this["StayDuration"] = value; } }
        [UserScopedSetting, DefaultSettingValue("-1")]
        public int Top { get { return (int)this["Top"]; } set { this["Top"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool UACAdmin { get { return (bool)this["UACAdmin"]; } set { this["UACAdmin"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ViewComputerNames { get { return (bool)this["ViewComputerNames"]; } set { this["ViewComputerNames"] = value; } }
        /// <summary>
        /// In the viewer, names may be separated by commas, semicolons or line breaks, and each
        /// name is trimmed and compared without regard to case.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string ViewComputerNamesValue { get { return (string)this["ViewComputerNamesValue"]; } set { this["ViewComputerNamesValue"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ViewDateFrom { get { return (bool)this["ViewDateFrom"]; } set { this["ViewDateFrom"] = value; } }
        /// <summary>
        /// The viewer compares the date bounds with the current UTC file time.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime ViewDateFromValue { get { return (DateTime)this["ViewDateFromValue"]; } set { this["ViewDateFromValue"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ViewDateTo { get { return (bool)this["ViewDateTo"]; } set { this["ViewDateTo"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime ViewDateToValue { get { return (DateTime)this["ViewDateToValue"]; } set { this["ViewDateToValue"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ViewDomainNames { get { return (bool)this["ViewDomainNames"]; } set { this["ViewDomainNames"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string ViewDomainNamesValue { get { return (string)this["ViewDomainNamesValue"]; } set { this["ViewDomainNamesValue"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ViewMachineSignatures { get { return (bool)this["ViewMachineSignatures"]; } set { this["ViewMachineSignatures"] = value; } }
        /// <summary>
        /// Unlike the other name lists, the viewer reads the machine signature list without
        /// decrypting it.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string ViewMachineSignaturesValue { get { return (string)this["ViewMachineSignaturesValue"]; } set { this["ViewMachineSignaturesValue"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ViewTimeFrom { get { return (bool)this["ViewTimeFrom"]; } set { this["ViewTimeFrom"] = value; } }
        /// <summary>
        /// The viewer compares only the time-of-day part of the time bounds with the local clock,
        /// so the date part does not matter.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime ViewTimeFromValue { get { return (DateTime)this["ViewTimeFromValue"]; } set { this["ViewTimeFromValue"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ViewTimeTo { get { return (bool)this["ViewTimeTo"]; } set { this["ViewTimeTo"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime ViewTimeToValue { get { return (DateTime)this["ViewTimeToValue"]; } set { this["ViewTimeToValue"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ViewUserNames { get { return (bool)this["ViewUserNames"]; } set { this["ViewUserNames"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string ViewUserNamesValue { get { return (string)this["ViewUserNamesValue"]; } set { this["ViewUserNamesValue"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string WatermarkLogoFilepath { get { return (string)this["WatermarkLogoFilepath"]; } set { this["WatermarkLogoFilepath"] = value; } }
        [UserScopedSetting, DefaultSettingValue("100")]
        public int WatermarkLogoHeight { get { return (int)this["WatermarkLogoHeight"]; } set { this["WatermarkLogoHeight"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int WatermarkLogoOffsetX { get { return (int)this["WatermarkLogoOffsetX"]; } set { this["WatermarkLogoOffsetX"] = value; } }
        [UserScopedSetting, DefaultSettingValue("0")]
        public int WatermarkLogoOffsetY { get { return (int)this["WatermarkLogoOffsetY"]; } set { this["WatermarkLogoOffsetY"] = value; } }
        [UserScopedSetting, DefaultSettingValue("100")]
        public int WatermarkLogoOpacity { get { return (int)this["WatermarkLogoOpacity"]; } set { this["WatermarkLogoOpacity"] = value; } }
        [UserScopedSetting, DefaultSettingValue("8")]
        public int WatermarkLogoPosition { get { return (int)this["WatermarkLogoPosition"]; } set { this["WatermarkLogoPosition"] = value; } }
        [UserScopedSetting, DefaultSettingValue("100")]
        public int WatermarkLogoSize { get { return (int)this["WatermarkLogoSize"]; } set { this["WatermarkLogoSize"] = value; } }
        [UserScopedSetting, DefaultSettingValue("100")]
        public int WatermarkLogoWidth { get { return (int)this["WatermarkLogoWidth"]; } set { this["WatermarkLogoWidth"] = value; } }
        [UserScopedSetting, DefaultSettingValue("-1")]
        public int Width { get { return (int)this["Width"]; } set { this["Width"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string WindowTitle { get { return (string)this["WindowTitle"]; } set { this["WindowTitle"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ZIPPackage { get { return (bool)this["ZIPPackage"]; } set { this["ZIPPackage"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string OutputFolders { get { return (string)this["OutputFolders"]; } set { this["OutputFolders"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string RecentFiles { get { return (string)this["RecentFiles"]; } set { this["RecentFiles"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string RecentFolders { get { return (string)this["RecentFolders"]; } set { this["RecentFolders"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string RecentImportLists { get { return (string)this["RecentImportLists"]; } set { this["RecentImportLists"] = value; } }
        /// <summary>
        /// The check is case-sensitive, so "jpg" gives PNG output.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("PNG")]
        public string ImageFormat { get { return (string)this["ImageFormat"]; } set { this["ImageFormat"] = value; } }
        /// <summary>
        /// At the default 96 dpi, each point of a page becomes 96 / 72, about 1.33 pixels.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("96")]
        public int ImageDPI { get { return (int)this["ImageDPI"]; } set { this["ImageDPI"] = value; } }
        [UserScopedSetting, DefaultSettingValue("2000-01-01")]
        public DateTime LastVersionCheck { get { return (DateTime)this["LastVersionCheck"]; } set { this["LastVersionCheck"] = value; } }
    }
}
