/*
 * Lets a caller find a zone in the icon list by its name.
 */
namespace ContamBase.nsIcons {
    public class ZoneList :  IconList<Zone> {

        public virtual Zone this[string Name] {
            get {
                try {
                    foreach (Zone thisZone in iList.Values) {
                        // Returns the first case-sensitive exact Name match; null if none matches
                        // or any exception occurs.
                        if (thisZone.Name == Name) { return thisZone; }
                    }
                    return null;
                } catch {
                    return null;
                }
            }
        }

    }
}
