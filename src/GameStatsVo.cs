/*
 * Sums up one round of baking: how many pancakes reached each condition, what they earned, a
 * weighted quality score and the net profit after ingredient and penalty costs. CalculateStats
 * adds to the running totals, so Reset should come before each new round. The getters and the
 * by-condition lookups read the totals afterwards, and bakedPancakes counts the list that was
 * passed in.
 */
using System.Collections.Generic;

public class GameStatsVo
{
	private int _perfectCount = 0;

	private int _perfectPrice = 0;

	private int _goodCount = 0;

	private int _goodPrice = 0;

	private int _normalCount = 0;

	private int _normalPrice = 0;

	private int _badCount = 0;

	private int _badPrice = 0;

	private int _terribleCount = 0;

	private int _terriblePrice = 0;

	private int _trashedCount = 0;

	private int _trashedPrice = 0;

	private int _profit = 0;

	/// <summary>
	/// Weighted quality score: PERFECT 1, GOOD 0.75, NORMAL 0.5, BAD 0.25, TERRIBLE -0.3, and
	/// TRASHED adds nothing. It can go negative.
	/// </summary>
	private float _statsVal = 0;

	/// <summary>
	/// Counts every scored pancake, which excludes TRASHED ones.
	/// </summary>
	private int _statsPanCount;

	private int _ingredientsCost;

	private int _penaltyCost;

	private int _penaltyCount;
    private List<PanCakeVo> _panCakes;

    public GameStatsVo()
    {
	}

	public void Reset()
	{
		_perfectCount = 0;
		_perfectPrice = 0;
		_goodCount = 0;
		_goodPrice = 0;
		_normalCount = 0;
		_normalPrice = 0;
		_badCount = 0;
		_badPrice = 0;
		_terribleCount = 0;
		_terriblePrice = 0;
		_trashedCount = 0;
		_trashedPrice = 0;
		_profit = 0;
		_statsVal = 0;
		_statsPanCount = 0;
		_ingredientsCost = 0;
		_penaltyCost = 0;
		_penaltyCount = 0;
        // Setting this to null makes bakedPancakes report 0 until the next CalculateStats.
        _panCakes = null;
    }

    /// <summary>
    /// The counts, prices, score and profit are added with +=, while the three costs are
    /// overwritten. Calling this twice without Reset counts the same pancakes twice. Example: a
    /// PERFECT pancake worth 10 and a TERRIBLE one worth 2, with ingredients 5 and penalty 1, give
    /// profit 12 - 6 = 6, statsVal 0.7 and statsPanCount 2.
    /// </summary>
    public void CalculateStats(List<PanCakeVo> panCakes, int ingredientsCost, int penaltyCost, int penaltyCount)
	{
		_ingredientsCost = ingredientsCost;
		_penaltyCost = penaltyCost;
		_penaltyCount = penaltyCount;
        // Keeps the caller's list by reference, so later changes to that list show in panCakes and
        // bakedPancakes.
        _panCakes = panCakes;
		for (int i = 0; i < panCakes.Count; i++)
		{
			// Every pancake's price goes into profit, trashed ones included, before the switch
			// sorts it by condition.
			_profit += panCakes[i].conditionPrice;
			switch (panCakes[i].panCakeCondition)
			{
				case PanCakeCondition.PERFECT:
					_perfectCount += 1;
					_perfectPrice += panCakes[i].conditionPrice;
					_statsVal += 1f;
					_statsPanCount += 1;
					break;
				case PanCakeCondition.GOOD:
					_goodCount += 1;
					_goodPrice += panCakes[i].conditionPrice;
					_statsVal += 0.75f;
					_statsPanCount += 1;
					break;
				case PanCakeCondition.NORMAL:
					_normalCount += 1;
					_normalPrice += panCakes[i].conditionPrice;
					_statsVal += 0.5f;
					_statsPanCount += 1;
					break;
				case PanCakeCondition.BAD:
					_badCount += 1;
					_badPrice += panCakes[i].conditionPrice;
					_statsVal += 0.25f;
					_statsPanCount += 1;
					break;
				case PanCakeCondition.TERRIBLE:
					_terribleCount += 1;
					_terriblePrice += panCakes[i].conditionPrice;
					_statsVal -= 0.3f;
					_statsPanCount += 1;
					break;
				case PanCakeCondition.TRASHED:
					_trashedCount += 1;
					_trashedPrice += panCakes[i].conditionPrice;
					break;
			}
		}

		// Costs are taken off once, after all pancake prices are summed.
		_profit -= (ingredientsCost + penaltyCost);

	}

    /// <summary>
    /// Any condition not listed returns 0.
    /// </summary>
    public int GetCountByCondition(PanCakeCondition condition)
    {
        switch (condition)
        {
            case PanCakeCondition.PERFECT:
                return perfectCount;
            case PanCakeCondition.GOOD:
                return goodCount;
            case PanCakeCondition.NORMAL:
                return normalCount;
            case PanCakeCondition.BAD:
                return badCount;
            case PanCakeCondition.TERRIBLE:
                return terribleCount;
            case PanCakeCondition.TRASHED:
                return trashedCount;
            default:
                return 0;
        }
    }

    public int GetPriceByCondition(PanCakeCondition condition)
    {
        switch (condition)
        {
            case PanCakeCondition.PERFECT:
                return perfectPrice;
            case PanCakeCondition.GOOD:
                return goodPrice;
            case PanCakeCondition.NORMAL:
                return normalPrice;
            case PanCakeCondition.BAD:
                return badPrice;
            case PanCakeCondition.TERRIBLE:
                return terriblePrice;
            case PanCakeCondition.TRASHED:
                return trashedPrice;
            default:
                return 0;
        }
    }

    public int penaltyCount
	{
		get { return _penaltyCount; }
	}

	public int penaltyCost
	{
		get { return _penaltyCost; }
	}

	public int ingredientsCost
	{
		get { return _ingredientsCost; }
	}

	public int perfectCount
	{
		get { return _perfectCount; }
	}

	public int perfectPrice
	{
		get { return _perfectPrice; }
	}

	public int goodCount
	{
		get { return _goodCount; }
	}

	public int goodPrice
	{
		get { return _goodPrice; }
	}

	public int normalCount
	{
		get { return _normalCount; }
	}

	public int normalPrice
	{
		get { return _normalPrice; }
	}

	public int badCount
	{
		get { return _badCount; }
	}

	public int badPrice
	{
		get { return _badPrice; }
	}

	public int terribleCount
	{
		get { return _terribleCount; }
	}

	public int terriblePrice
	{
		get { return _terriblePrice; }
	}

	public int trashedCount
	{
		get { return _trashedCount; }
	}

	public int trashedPrice
	{
		get { return _trashedPrice; }
	}

	public int profit
	{
		get { return _profit; }
	}

	public float statsVal
	{
		get { return _statsVal; }
	}

	public int statsPanCount
	{
		get { return _statsPanCount; }
	}

    public List<PanCakeVo> panCakes
    {
        get { return _panCakes; }
    }

    /// <summary>
    /// Counts all pancakes passed in, trashed ones included, and is 0 before any CalculateStats or
    /// after Reset.
    /// </summary>
    public int bakedPancakes
    {
        get
        {
            if (_panCakes == null)
            {
                return 0;
            }
            else
            {
                return _panCakes.Count;
            }
        }
    }
}
