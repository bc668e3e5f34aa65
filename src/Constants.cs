public class Constants
{
    // Seconds that each clean shot adds to its stage.
    public const int BONUS_TIME = 5;

    // Seconds a stage lasts, by stage number.
    public const int GAME_SPAN_STAGE_1TO5 = 30;
    public const int GAME_SPAN_STAGE_6TO10 = 25;
    public const int GAME_SPAN_STAGE_11TO15 = 20;
    public const int GAME_SPAN_STAGE_16TO20 = 15;

    public const int POINTS_PER_BASKET = 2;
    // A stage's target is its number times this.
    public const int TARGET_POINTS_PER_STAGE = 4;
}
