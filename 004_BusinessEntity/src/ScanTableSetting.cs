/*
 * Holds a table scan setting for a site and game type; Name and Text come from
 * ScanTableSettingName and SettingText.
 */
namespace BusinessEntity
{
    public class ScanTableSetting
    {
        public int PokerSiteID { get; set; }
        public int GameTypeID { get; set; }
        public string Name { get; set; }
        public int NumberOfSeat { get; set; }
        public string Text { get; set; }
        public string KeyWords { get; set; }
    }
}
