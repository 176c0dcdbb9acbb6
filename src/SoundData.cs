public class SoundData
{
    public enum SE
    {
        MONEY,
        REWARD,
        PAGE,
        BUTTON_OK,
    }

    public enum BGM
    {
        BGM1,
    }
}
