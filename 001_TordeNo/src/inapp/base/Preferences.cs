using System.Collections.Generic;

namespace Snippets
{
    //! Small things the in-app code keeps between runs, in a KML file of the app's local folder.
    static class Preferences
    {
        //! The product id reported when a store answers a purchase without granting it.
        public const string AB_PURCHASE_ID_NOT_PURCHASED = "notpurchased";

        const string ManualInAppFile = "inapplist.kml";
        static List<ManualInAppInfo> manualInAppList;

        public static void saveManuallyInAppList(List<ManualInAppInfo> list)
        {
            manualInAppList = list;
            KMLWriter kml = new KMLWriter();
            kml.writeSerializedProperty("inapp", list);
            FileIO.writeLocalFile(ManualInAppFile, kml);
        }

        //! The product list the game gave (empty if it gave none yet).
        public static List<ManualInAppInfo> loadManuallyInAppList()
        {
            if (manualInAppList == null)
            {
                KMLTree tree = KMLTree.createKMLTree(FileIO.readLocalFile(ManualInAppFile));
                KMLTree node = tree == null ? null : tree.getSubtree("inapp");
                manualInAppList = (node == null ? null : node.getSerializedValue<List<ManualInAppInfo>>()) ?? new List<ManualInAppInfo>();
            }
            return manualInAppList;
        }
    }
}
