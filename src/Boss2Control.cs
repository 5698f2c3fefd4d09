/// <summary>
/// The second level's boss. It fights as BossControl does.
/// </summary>
public class Boss2Control : BossControl
{
}
