/*
 * Holds one Hue resource's id, value and data. IsSameAs reports a match only for a resource that
 * is not excluded and whose id and value both equal the other's.
 */
namespace pelvaVia {
    internal sealed class HueResource
    {
        public ResourceIdentifier id;
        public bool excluded;
        public string value;
        public object data;

        public bool IsSameAs( HueResource other ) {
            if( excluded == true ) {
                return false;
            }
            if( id != other.id ) {
                return false;
            }
            if( value == other.value ) {
                return true;
            }
            return false;
        }
    }
}
