/*
 * Classes that Level.LoadSaveFileWithID fills from a level's JSON save via Newtonsoft, matching
 * field names to keys: a level lists drawn objects, each with a definition and a monster home
 * holding a sleep appointment and lists of sleeper and relaxer guids.
 */
using System.Collections.Generic;

namespace BrataRen.MergeDragons
{
    public class SaveData_Level
    {
        public List<SaveData_DrawnObject> m_drawnObjectsData;
    }

    public class SaveData_DrawnObject
    {
        public bool m_exists_monsterHome;
        public SaveData_MonsterHome m_monsterHomeComponent;
        public SaveData_Definition Definition;
    }

    public class SaveData_Definition
    {
        public float FloatRegister2;
    }

    public class SaveData_MonsterHome
    {
        public bool m_existsSleepAppt;
        public SaveData_Appointment m_sleepTimeAppointment;
        public List<string> m_sleeperGuids;
        public List<string> m_relaxerGuids;
    }

    public class SaveData_Appointment
    {
        public TimeStamp m_timestamp;
    }
}
