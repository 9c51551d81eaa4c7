// Stand-in for Agilent.Analytical.AgGCDB.Liner, a class of the GC database library, which is
// not part of this program. Only the members VaporCalc reads: part number, description and
// volume (uL).
namespace Agilent.Analytical.AgGCDB
{
    public class Liner
    {
        public string PartNumber { get; set; }

        public string Description { get; set; }

        public double Volume { get; set; }
    }
}
