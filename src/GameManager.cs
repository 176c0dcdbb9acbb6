using UnityEngine;

public class GameManager : UniqueObject<GameManager>
{
    public int money; //所持金
    public int lotteryTicket; //くじ券

    public void AddMoneyFromCoin()
    {
        money += 1;
    }

    public void AddLotteryTicketFromCoin()
    {
        lotteryTicket += 1;
    }
}
