/*
 * Serializable activity descriptor that carries only the activity's name.
 */
namespace Core.Utils
{
    [System.Serializable]
    public class ActivityInfo
    {
        public string m_name;
    }
}
