/*
 * Stands in for Unity's UI: the Text that the Spawner writes its counts on
 */

namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
}
