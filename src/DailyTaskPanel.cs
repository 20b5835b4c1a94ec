/*
 * Draws one day of the daily task calendar: its day number, up to two prize icons with their
 * amounts, and a tick once the day is completed. UpdateInfo offsets the panel by its slot and
 * reads the day's prize flags from DailyTaskPrizes. It then picks the first two matching icons and
 * places them top and bottom, or in the centre when there is only one. DailyMissedTaskPanel adds a
 * marker on top of this layout.
 */
using UnityEngine;

public class DailyTaskPanel : MonoBehaviour {

    public tk2dTextMesh PrizeText1;
    public tk2dTextMesh PrizeText2;
    public GameObject CompleteTick;
    public tk2dTextMesh Day;

    public GameObject GemPrize;
    public GameObject MysteryCardPrize;
    public GameObject HelmetPrize;
    public GameObject DeathRocketPrize;
    public GameObject HelicopterPrize;
    public GameObject CoinPrize;

    public GameObject Panel;

    GameObject Prize1;
    GameObject Prize2;

    /// <summary>
    /// Local position captured on the first layout; each later layout is offset from it.
    /// </summary>
    private Vector3 startPos;

    [SerializeField]
    private Vector3 prizeTopPos;
    [SerializeField]
    private Vector3 prizeBottomPos;
    [SerializeField]
    private Vector3 prizeCenterPos;

    /// <summary>
    /// Horizontal distance between neighbouring slots, in local units.
    /// </summary>
    private float spacing = 0.3f;

    private bool gotStartPos;

	void GetStartPos()
    {
        // The start position is captured only on the first call, so repeated UpdateInfo calls do
        // not stack their offsets.
        if (!gotStartPos)
        {
            startPos = transform.localPosition;
            gotStartPos = true;
        }
    }
    
    

    public virtual void UpdateInfo(int day, int pos)
    {
        GetStartPos();
        // Example: slot 2 puts the panel 0.6 units to the right of the start position.
        Panel.transform.localPosition = startPos + Vector3.right * spacing * pos;
        // Days are zero-based in code and shown to the player starting from 1.
        Day.text = (day+1).ToString();

        GetPrizeForDay(day);
        PositionPrizes();
            
        // complete tick
        if (DailyTaskManager.Manager.GetDaysCompletedUncapped() > (day))
        {
            CompleteTick.SetActive(true);
        }
        else
        {
            CompleteTick.SetActive(false);
        }
    }

    void GetPrizeForDay(int day)
    {
        // Days past the end of the prize list reuse its last entry; with 30 entries, day 35 shows
        // entry 29.
        day = day < DailyTaskPrizes.DayDataList.Count ? day : DailyTaskPrizes.DayDataList.Count - 1;
        DailyTaskPrizes.DayData d = DailyTaskPrizes.DayDataList[day];

        Prize1 = null;
        Prize2 = null;
        // The first matching prize writes PrizeText1 and every later one writes PrizeText2. The
        // flags are tested in a fixed order, and that order decides which prize comes first.
        tk2dTextMesh currentPrize = PrizeText1;
            // Coins
        if ((d.Prizes & DailyTaskPrizes.Prizes.Coin) == DailyTaskPrizes.Prizes.Coin)
        {
            currentPrize.text = d.CoinAmount.ToString();
                currentPrize = PrizeText2;
                SetPrize(CoinPrize);
            
        }
        if ((d.Prizes & DailyTaskPrizes.Prizes.GemOne) == DailyTaskPrizes.Prizes.GemOne)
        {
            currentPrize.text = "1";
                currentPrize = PrizeText2;
                SetPrize(GemPrize);
        }
        if ((d.Prizes & DailyTaskPrizes.Prizes.GemTwo) == DailyTaskPrizes.Prizes.GemTwo)
        {
            currentPrize.text = "2";
                currentPrize = PrizeText2;
                SetPrize(GemPrize);
        }
        if ((d.Prizes & DailyTaskPrizes.Prizes.GemThree) == DailyTaskPrizes.Prizes.GemThree)
        {
            currentPrize.text = "3";
                currentPrize = PrizeText2;
                SetPrize(GemPrize);
        }
        if ((d.Prizes & DailyTaskPrizes.Prizes.GemFive) == DailyTaskPrizes.Prizes.GemFive)
        {
            currentPrize.text = "5";
                currentPrize = PrizeText2;
                SetPrize(GemPrize);
        }
        if ((d.Prizes & DailyTaskPrizes.Prizes.DeathRocked) == DailyTaskPrizes.Prizes.DeathRocked)
        {
            currentPrize.text = "1";
                currentPrize = PrizeText2;
                SetPrize(DeathRocketPrize);
        }
        if ((d.Prizes & DailyTaskPrizes.Prizes.HelicopterTwo) == DailyTaskPrizes.Prizes.HelicopterTwo)
        {
            currentPrize.text = "2";
                currentPrize = PrizeText2;
                SetPrize(HelicopterPrize);
        }
        if ((d.Prizes & DailyTaskPrizes.Prizes.HelicopterThree) == DailyTaskPrizes.Prizes.HelicopterThree)
        {
            currentPrize.text = "3";
                currentPrize = PrizeText2;
                SetPrize(HelicopterPrize);
        }
        if ((d.Prizes & DailyTaskPrizes.Prizes.HelmetThree) == DailyTaskPrizes.Prizes.HelmetThree)
        {
            currentPrize.text = "3";
                currentPrize = PrizeText2;
                SetPrize(HelmetPrize);
        }
        if ((d.Prizes & DailyTaskPrizes.Prizes.HelmetFive) == DailyTaskPrizes.Prizes.HelmetFive)
        {
            currentPrize.text = "5";
                currentPrize = PrizeText2;
                SetPrize(HelmetPrize);
        }
        if ((d.Prizes & DailyTaskPrizes.Prizes.MysteryCard) == DailyTaskPrizes.Prizes.MysteryCard)
        {
            currentPrize.text = "1";
                currentPrize = PrizeText2;
                SetPrize(MysteryCardPrize);
        }
    }

    /// <summary>
    /// Fills the first free slot, so a third prize overwrites the second.
    /// </summary>
    void SetPrize(GameObject prize)
    {
        if (Prize1 == null)
        {
            Prize1 = prize;
        }
        else
        {
            Prize2 = prize;
        }
    }

    void PositionPrizes()
    {
        // Hides every icon and the second label first, so icons from the previously shown day do
        // not stay visible.
        GemPrize.SetActive(false);
        MysteryCardPrize.SetActive(false);
        HelmetPrize.SetActive(false);
        DeathRocketPrize.SetActive(false);
        HelicopterPrize.SetActive(false);
        CoinPrize.SetActive(false);
        
        PrizeText2.gameObject.SetActive(false);

        // Two prizes are placed top and bottom, and a single prize is centred.
        if (Prize2 != null)
        {
            Prize2.SetActive(true);
            PrizeText2.gameObject.SetActive(true);
            Prize2.transform.localPosition = prizeBottomPos;
            PrizeText2.transform.localPosition = PrizeText2.transform.localPosition.SetY(prizeBottomPos.y);
        }

        if (Prize1 != null)
        {
            Prize1.SetActive(true);
            if (Prize2 != null)
            {
                Prize1.transform.localPosition = prizeTopPos;
                PrizeText1.transform.localPosition = PrizeText1.transform.localPosition.SetY(prizeTopPos.y);
            }
            else
            {
                Prize1.transform.localPosition = prizeCenterPos;
                PrizeText1.transform.localPosition = PrizeText1.transform.localPosition.SetY(prizeCenterPos.y);
            }

        }
    }
}
