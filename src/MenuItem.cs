/*
 * Holds one menu entry search result, always tagged with EntityTypes.MENU_ITEM through the base
 * constructor, with its name, info, availability, launch flag and weight exposed as settable
 * properties.
 */
namespace QBSearchUI
{
    public class MenuItem : SearchItem
    {
        public MenuItem(int id, string name, string info, bool isAvailable, bool canLaunch, int weight)
            : base(id, EntityTypes.MENU_ITEM)
        {
            this.name = name;
            this.info = info;
            this.isAvailable = isAvailable;
            this.canLaunch = canLaunch;
            this.weightage = weight;
        }

        public bool isAvailable { get; set; }
        public string info { get; set; }
        public string name { get; set; }
        public int weightage { get; set; }
        public bool canLaunch { get; set; }
    }
}
