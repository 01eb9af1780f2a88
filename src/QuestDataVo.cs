/*
 * Holds one quest definition read from a JSON dictionary: integer id, category id, reward and
 * target value, plus difficulty and category stored as enum casts of integers. The reward and
 * texts are derived on read, the texts through locale keys built from the category.
 */
using System.Collections.Generic;

public class QuestDataVo
{
    private int _itemId;
    private QuestCategory _category;
    private int _categoryId;
    private int _reward;
    private QuestDifficulty _difficulty;
    private int _value;

    public QuestDataVo(Dictionary<string, object> json)
    {
        JsonUtil.ReadInt(json, ref _itemId, "id", true);
        JsonUtil.ReadInt(json, ref _categoryId, "categoryId", true);
        JsonUtil.ReadInt(json, ref _reward, "reward", true);
        JsonUtil.ReadInt(json, ref _value, "value", true);
        int tmp = 0;
        JsonUtil.ReadInt(json, ref tmp, "difficulty", true);
        _difficulty = (QuestDifficulty)tmp;
        tmp = 0;
        JsonUtil.ReadInt(json, ref tmp, "category", true);
        _category = (QuestCategory)tmp;
    }

    public int itemId
    {
        get
        {
            return _itemId;
        }
    }

    public QuestCategory category
    {
        get
        {
            return _category;
        }
    }

    public int categoryId
    {
        get
        {
            return _categoryId;
        }
    }

    public int reward
    {
        get
        {
            // In the city with id 2, the reward is read as four times the stored value.
            if (ClientDataVo.userData.city.id == 2)
            {
                return _reward * 4;
            }
            else
            {
                return _reward;
            }
        }
    }

    public int value
    {
        get
        {
            return _value;
        }
    }

    public string name
    {
        get
        {
            return Locale.GetProperty("quest_name_category_" + ((int)_category));
        }
    }

    public string description
    {
        get
        {
            // The key combines the category number and categoryId, and the placeholder @1 is
            // replaced with the target value. For example, category 1, id 3 and value 10 read
            // quest_description_1_3 with 10 inserted.
            return Locale.GetProperty("quest_description_" + ((int)_category) + "_" + _categoryId).Replace("@1", _value.ToString());
        }
    }

    public QuestDifficulty difficulty
    {
        get
        {
            return _difficulty;
        }
    }
}
