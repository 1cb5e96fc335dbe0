using UnityEngine;
using Xunit;

// Game state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    [Fact]
    public void Start_LaysOutTheBoardAndThePlayers()
    {
        Scene.Build();
        GameControl game = GameControl.instance;
        Assert.Equal(40, game.cellControlList.Count);
        Assert.Equal(22, game.cellBuildControlList.Count);
        CellControl temple = game.cellControlList[39];
        Assert.Equal(CellType.build, temple.cellData.type);
        Assert.Equal(new[] { 50, 200, 600, 1400, 2000 }, temple.cellData.roadToll);
        Assert.Equal("temple_21", temple.spx.sprite.name);
        Assert.False(temple.build_1.activeSelf || temple.build_2.activeSelf || temple.build_3.activeSelf || temple.build_big.activeSelf);
        Assert.Equal(CellType.gotoPrison, game.cellControlList[30].cellData.type);
        Assert.Equal(4, game.playerList.Count);
        Assert.All(game.playerList, player => Assert.True(player.money == 1500 && player.positionIndex == 0));
    }
}
