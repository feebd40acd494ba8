/*
 * Shapes a zone-group list reply: a code, a message and a list of zones, each with an id, a name
 * and a status.
 */
using System.Collections.Generic;

namespace HotFix
{
    public class SubRecivezoneGroup
    {
        public int zoneGroupId { get; set; }
        public string  zoneName { get; set; }
        public int status { get; set; }
    }

    public class RecivezoneGroup
    {
        public int code { get; set; }
        public List<SubRecivezoneGroup> data { get; set; }
        public string message { get; set; }
    }
}
