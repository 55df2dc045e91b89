/*
 * Shared enums: ACTYPE, with unit kind codes 0, 1, 100 and 200, and PART, whose members take the
 * implicit values 0 to 4.
 */
using System.Security.AccessControl;
using System.Security.Principal;

namespace DataTable
{
    public enum ACTYPE
    {
        Outdoor = 0,
        Indoor = 1,
        Central = 100,
        Sensor = 200
    }

    public enum PART
    {
        REPORT,
        DATA,
        EXIST,
        ITEM,
        NON
    }
}
