using System.Collections.Generic;
using System.Linq;
using MiniJSON;
using UnityEngine;
using Xunit;
using static Harness;

public class OwnTypesTests
{
    // GameDataVo reads its JSON through MiniJSON and JsonUtil: missing keys keep their defaults,
    // a missing required quest key is logged, and quest ids that no quest has are skipped.
    [Fact]
    public void GameDataIsReadFromJson()
    {
        EngineHost.Reset();
        EngineHost.echoLog = false;
        string text = @"{""gameItems"": {""ringStoveItems"": [], ""panItems"": [{""itemId"": 3, ""type"": 2, ""city"": 1, ""price"": 80, ""cash"": 0.5, ""zone"": 1}],
            ""burnerItems"": [], ""oilItems"": [], ""spatualItems"": [{""itemId"": 1, ""type"": 1, ""city"": 1, ""price"": 25}]},
            ""questData"": [{""id"": 7, ""category"": 4, ""categoryId"": 6, ""value"": 3, ""difficulty"": 2}],
            ""cityData"": [{""id"": 1, ""maxPans"": 3, ""questList"": [99, 7]}]}";
        GameDataVo data = new GameDataVo(Json.Deserialize(text) as Dictionary<string, object>);

        CityDataVo city = data.cityList.Single();
        Assert.Equal(-1, city.doughPrice);
        Assert.Equal(3, city.maxPans);
        QuestDataVo quest = city.questList.Single();
        Assert.Equal(QuestCategory.COMBO, quest.category);
        Assert.Equal(QuestDifficulty.HARD, quest.difficulty);
        Assert.Contains(EngineHost.log, l => l.StartsWith("Error") && l.Contains("reward"));
        ItemDataVo pan = data.GetItemListByCategory(ItemCategory.PAN).Single();
        Assert.Equal(new object[] { ItemCategory.PAN, 2, 80, 0.5f, 1f, 0f }, new object[] { pan.category, pan.type, pan.price, pan.cash, pan.zone, pan.burn });
        Assert.Equal(ItemCategory.SPATULA, data.GetItemListByCategory(ItemCategory.SPATULA).Single().category);
    }

    // Music cross-fades on the engine clock: the new clip fades in while the old one fades out,
    // and a fade-out stops it.
    [Fact]
    public void MusicCrossFades()
    {
        Start();
        AudioSource[] sources = Find("Main").GetComponents<AudioSource>();
        AudioSource menu = sources.Single(s => s.isPlaying);
        Run(1f);

        AudioManager.PlaySound(SoundType.MUSIC_FADE_OUT);
        Run(0.5f);
        Assert.InRange(menu.volume, 0.4f, 0.6f);
        Run(0.6f);
        Assert.False(menu.isPlaying);

        AudioManager.PlaySound(SoundType.MENU_MUSIC);
        Run(0.5f);
        AudioSource next = sources.Single(s => s.isPlaying);
        Assert.Equal("menu_music", next.clip.name);
        Assert.InRange(next.volume, 0.4f, 0.6f);
    }
}
