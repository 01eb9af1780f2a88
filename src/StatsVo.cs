/*
 * Holds eight pancake-result counters. They are filled either from a string-keyed dictionary or
 * from explicit values. IncreaseStats adds another instance's counts into them, and statsJson
 * writes them back out under the same keys the dictionary constructor reads. Apart from
 * construction, IncreaseStats is the only code that changes the counters; the public properties
 * only read them.
 */
using System.Collections.Generic;
public class StatsVo
{
	private int _totalPanCakes;
	private int _perfectPans;
	private int _goodPans;
	private int _normalPans;
	private int _badPans;
	private int _terriblePans;
	private int _trashedPans;
	private int _fines;
	
	/// <summary>
	/// When json is null, every counter keeps its default of zero.
	/// </summary>
	public StatsVo (Dictionary<string,object> json = null)
	{
		if (json != null)
		{
            JsonUtil.ReadInt(json, ref _totalPanCakes, "totalPanCakes", false);
            JsonUtil.ReadInt(json, ref _perfectPans, "perfectPans", false);
            JsonUtil.ReadInt(json, ref _goodPans, "goodPans", false);
            JsonUtil.ReadInt(json, ref _normalPans, "normalPans", false);
            JsonUtil.ReadInt(json, ref _badPans, "badPans", false);
            JsonUtil.ReadInt(json, ref _terriblePans, "terriblePans", false);
            JsonUtil.ReadInt(json, ref _trashedPans, "trashedPans", false);
            JsonUtil.ReadInt(json, ref _fines, "fines", false);
		}
	}
	
	public StatsVo ( int totalPanCakes,
	              int perfectPans,
	              int goodPans,
	              int normalPans,
	              int badPans,
	              int terriblePans,
	              int trashedPans,
	              int fines )
	{
		_totalPanCakes = totalPanCakes;
		_perfectPans =  perfectPans;
		_goodPans = goodPans;
		_normalPans =  normalPans;
		_badPans = badPans;
		_terriblePans = terriblePans;
		_trashedPans = trashedPans;
		_fines =  fines;
	}

	/// <summary>
	/// Adds each of the eight counters of stats to the matching field, so adding counts of 3 to a
	/// totalPanCakes of 10 gives 13. stats must not be null.
	/// </summary>
	public void IncreaseStats(StatsVo stats)
	{
		_totalPanCakes+=stats.totalPanCakes;
        _perfectPans+=stats.perfectPans;
        _goodPans+=stats.goodPans;
        _normalPans+=stats.normalPans;
        _badPans+=stats.badPans;
        _terriblePans+=stats.terriblePans;
        _trashedPans+=stats.trashedPans;
        _fines+=stats.fines;
	}
	
	/// <summary>
	/// Builds a new dictionary on every read, so changing the returned dictionary does not affect
	/// this object.
	/// </summary>
	public Dictionary<string,object> statsJson
	{
		get
		{
			Dictionary<string, object> json = new Dictionary<string, object>();
        json.Add("totalPanCakes", _totalPanCakes );
        json.Add("perfectPans", _perfectPans );
        json.Add("goodPans", _goodPans );
        json.Add("normalPans", _normalPans );
        json.Add("badPans", _badPans );
        json.Add("terriblePans", _terriblePans );
        json.Add("trashedPans", _trashedPans );
        json.Add("fines", _fines );
			return json;
		}
	}

	/// <summary>
	/// The counters are read-only from outside and change only through IncreaseStats.
	/// </summary>
	public int totalPanCakes
	{
		get{ return _totalPanCakes;}
	}

	public int perfectPans
	{
		get{ return _perfectPans;}
	}

	public int goodPans
	{
		get{ return _goodPans;}
	}

	public int normalPans
	{
		get{ return _normalPans;}
	}

	public int badPans
	{
		get{ return _badPans;}
	}

	public int terriblePans
	{
		get{ return _terriblePans;}
	}

	public int trashedPans
	{
		get{ return _trashedPans;}
	}

	public int fines
	{
		get{ return _fines;}
	}
}
