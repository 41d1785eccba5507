/// <summary>
/// A level's goal, which TargetHolder carries between scenes.
/// </summary>
public class Target
{
}
