// Stand-in for the printer SDK / device (written from the project's calls, not the maker's SDK).
// Pull print settings as plain data: SelectedPrintSetting (the values a job prints with) and
// PrintSetting (the layout of the device's print-setting screen: per item AllowEdit, Visible, the
// selectable choices and the default), with the value enums the project names.
using System.Collections.Generic;

namespace KONICAMINOLTA.OpenAPISDK.SequencePullLibrary.Facade.PrintSettings
{
    public enum PrintAssortmentType { OneSort, TwoSort }
    public enum PrintColorType { Color, Monochrome }
    public enum PrintOnOffType { Off, On }
    public enum PrintDuplexType { Simplex, Duplex }
    public enum PrintMediaSourceType { AutoSelect, ManualFeedTray, Tray1, Tray2, Tray3, Tray4, Tray5, Tray6 }
    public enum PrintOutputStyleType { Group, Sort }
    public enum PrintOutputTrayType { Tray1, Tray2, Tray3 }
    public enum PrintPaperFoldType { Off, HalfFold, CenterStapleAndFold, TriFold, ZFold }
    public enum PrintPunchType { Off, On, TwoHole, ThreeHole, FourHole }
    public enum PrintStapleType { Off, On, Left, Right, Center, Side }
    public enum PrintCopyProtectPatternType { Cruler, Circle }
    public enum PrintStampColorType { Black, Blue }
    public enum PrintDateFormatType { dMMMyyyy, MMMdyyyy }
    public enum PrintTimeFormatType { Hm, HmAMPM }
    public enum PrintStampPositionType { Center, Left, Right }
    public enum PrintDateStampPagesType { AllPages }
    public enum PrintPageStampCoverSheetType { FrontAndBack, BackOnly }
    public enum PrintPageStampNumberType { Type1, Type2 }

    /// <summary>The values one pull print job prints with.</summary>
    public class SelectedPrintSetting
    {
        public PrintValue<PrintAssortmentType> Assortment { get; set; } = new PrintValue<PrintAssortmentType>();
        public PrintValue<PrintColorType> Color { get; set; } = new PrintValue<PrintColorType>();
        public int Copies { get; set; } = 1;
        public PrintCopyProtectValue CopyProtect { get; set; } = new PrintCopyProtectValue();
        public PrintValue<PrintOnOffType> DateStamp { get; set; } = new PrintValue<PrintOnOffType>();
        public PrintValue<PrintDuplexType> Duplex { get; set; } = new PrintValue<PrintDuplexType>();
        public PrintValue<PrintMediaSourceType> MediaSource { get; set; } = new PrintValue<PrintMediaSourceType>();
        public PrintValue<PrintOutputStyleType> OutputStyle { get; set; } = new PrintValue<PrintOutputStyleType>();
        public PrintValue<PrintOutputTrayType> OutputTray { get; set; } = new PrintValue<PrintOutputTrayType>();
        public PrintValue<PrintOnOffType> PageStamp { get; set; } = new PrintValue<PrintOnOffType>();
        public PrintValue<PrintPaperFoldType> PaperFold { get; set; } = new PrintValue<PrintPaperFoldType>();
        public PrintValue<PrintPunchType> Punch { get; set; } = new PrintValue<PrintPunchType>();
        public PrintValue<PrintStapleType> Staple { get; set; } = new PrintValue<PrintStapleType>();
    }

    public class PrintValue<T>
    {
        public T Value { get; set; }
    }

    public class PrintCopyProtectValue : PrintValue<PrintOnOffType>
    {
        public PrintCopyProtectPattern Pattern { get; set; } = new PrintCopyProtectPattern();
    }

    public class PrintCopyProtectPattern
    {
        public List<PrintCopyProtectPatternType> Values { get; set; } = new List<PrintCopyProtectPatternType>();
    }

    /// <summary>The layout of the device's print-setting screen.</summary>
    public class PrintSetting
    {
        public bool Enabled { get; set; }
        public PrintChoice<PrintAssortmentType, AssortmentChoices> Assortment { get; set; } = new PrintChoice<PrintAssortmentType, AssortmentChoices>();
        public PrintChoice<PrintColorType, ColorChoices> Color { get; set; } = new PrintChoice<PrintColorType, ColorChoices>();
        public PrintCopiesItem Copies { get; set; } = new PrintCopiesItem();
        public PrintChoice<PrintOnOffType, OnOffChoices> CopyProtect { get; set; } = new PrintChoice<PrintOnOffType, OnOffChoices>();
        public PrintDateStampItem DateStamp { get; set; } = new PrintDateStampItem();
        public PrintChoice<PrintDuplexType, DuplexChoices> Duplex { get; set; } = new PrintChoice<PrintDuplexType, DuplexChoices>();
        public PrintChoice<PrintMediaSourceType, MediaSourceChoices> MediaSource { get; set; } = new PrintChoice<PrintMediaSourceType, MediaSourceChoices>();
        public PrintChoice<PrintOutputStyleType, OutputStyleChoices> OutputStyle { get; set; } = new PrintChoice<PrintOutputStyleType, OutputStyleChoices>();
        public PrintChoice<PrintOutputTrayType, OutputTrayChoices> OutputTray { get; set; } = new PrintChoice<PrintOutputTrayType, OutputTrayChoices>();
        public PrintPageStampItem PageStamp { get; set; } = new PrintPageStampItem();
        public PrintChoice<PrintPaperFoldType, PaperFoldChoices> PaperFold { get; set; } = new PrintChoice<PrintPaperFoldType, PaperFoldChoices>();
        public PrintChoice<PrintStapleType, StapleChoices> Staple { get; set; } = new PrintChoice<PrintStapleType, StapleChoices>();
        public PrintChoice<PrintPunchType, PunchChoices> Punch { get; set; } = new PrintChoice<PrintPunchType, PunchChoices>();
    }

    /// <summary>A sub-item: which values can be picked and the default.</summary>
    public class PrintOption<T, TChoices> where TChoices : new()
    {
        public TChoices Selectable { get; set; } = new TChoices();
        public T Default { get; set; }
    }

    /// <summary>A screen item: a sub-item the screen shows (Visible) and lets the user change (AllowEdit).</summary>
    public class PrintChoice<T, TChoices> : PrintOption<T, TChoices> where TChoices : new()
    {
        public bool AllowEdit { get; set; }
        public bool Visible { get; set; }
    }

    public class PrintCopiesItem
    {
        public bool AllowEdit { get; set; }
        public bool Visible { get; set; }
        public int Count { get; set; }
    }

    public class PrintDateStampItem : PrintChoice<PrintOnOffType, OnOffChoices>
    {
        public PrintOption<PrintStampColorType, StampColorChoices> Color { get; set; } = new PrintOption<PrintStampColorType, StampColorChoices>();
        public PrintOption<PrintDateFormatType, DateFormatChoices> DateFormat { get; set; } = new PrintOption<PrintDateFormatType, DateFormatChoices>();
        public PrintOption<PrintTimeFormatType, TimeFormatChoices> TimeFormat { get; set; } = new PrintOption<PrintTimeFormatType, TimeFormatChoices>();
        public PrintOption<PrintStampPositionType, StampPositionChoices> Position { get; set; } = new PrintOption<PrintStampPositionType, StampPositionChoices>();
        public PrintOption<PrintDateStampPagesType, DateStampPagesChoices> Pages { get; set; } = new PrintOption<PrintDateStampPagesType, DateStampPagesChoices>();
    }

    public class PrintPageStampItem : PrintChoice<PrintOnOffType, OnOffChoices>
    {
        public int StartingChapterNumber { get; set; }
        public int StartingPageNumber { get; set; }
        public PrintOption<PrintStampColorType, StampColorChoices> Color { get; set; } = new PrintOption<PrintStampColorType, StampColorChoices>();
        public PrintOption<PrintStampPositionType, StampPositionChoices> Position { get; set; } = new PrintOption<PrintStampPositionType, StampPositionChoices>();
        public PrintOption<PrintPageStampCoverSheetType, CoverSheetChoices> CoverSheet { get; set; } = new PrintOption<PrintPageStampCoverSheetType, CoverSheetChoices>();
        public PrintOption<PrintPageStampNumberType, NumberTypeChoices> NumberType { get; set; } = new PrintOption<PrintPageStampNumberType, NumberTypeChoices>();
    }

    // Which values of an item the screen offers (true = selectable).
    public class AssortmentChoices { public bool OneSort { get; set; } public bool TwoSort { get; set; } }
    public class ColorChoices { public bool Color { get; set; } public bool Monochrome { get; set; } }
    public class OnOffChoices { public bool Off { get; set; } public bool On { get; set; } }
    public class DuplexChoices { public bool Simplex { get; set; } public bool Duplex { get; set; } }
    public class MediaSourceChoices
    {
        public bool AutoSelect { get; set; }
        public bool ManualFeedTray { get; set; }
        public bool Tray1 { get; set; }
        public bool Tray2 { get; set; }
        public bool Tray3 { get; set; }
        public bool Tray4 { get; set; }
        public bool Tray5 { get; set; }
        public bool Tray6 { get; set; }
    }
    public class OutputStyleChoices { public bool Group { get; set; } public bool Sort { get; set; } }
    public class OutputTrayChoices { public bool Tray1 { get; set; } public bool Tray2 { get; set; } public bool Tray3 { get; set; } }
    public class PaperFoldChoices
    {
        public bool Off { get; set; }
        public bool HalfFold { get; set; }
        public bool CenterStapleAndFold { get; set; }
        public bool TriFold { get; set; }
        public bool ZFold { get; set; }
    }
    public class StapleChoices
    {
        public bool Off { get; set; }
        public bool On { get; set; }
        public bool Left { get; set; }
        public bool Right { get; set; }
        public bool Center { get; set; }
        public bool Side { get; set; }
    }
    public class PunchChoices
    {
        public bool Off { get; set; }
        public bool On { get; set; }
        public bool TwoHole { get; set; }
        public bool ThreeHole { get; set; }
        public bool FourHole { get; set; }
    }
    public class StampColorChoices { public bool Black { get; set; } public bool Blue { get; set; } }
    public class DateFormatChoices { public bool dMMMyyyy { get; set; } public bool MMMdyyyy { get; set; } }
    public class TimeFormatChoices { public bool Hm { get; set; } }
    public class StampPositionChoices { public bool Center { get; set; } public bool Left { get; set; } public bool Right { get; set; } }
    public class DateStampPagesChoices { public bool AllPages { get; set; } }
    public class CoverSheetChoices { public bool FrontAndBack { get; set; } public bool BackOnly { get; set; } }
    public class NumberTypeChoices { public bool Type1 { get; set; } public bool Type2 { get; set; } }
}
