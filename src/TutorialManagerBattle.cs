/// <summary>
/// The battle's tutorial, skipped under its own key.
/// </summary>
public class TutorialManagerBattle : TutorialManager {
	protected override string SkipKey { get { return "SkipTutorialBattle"; } }
}
