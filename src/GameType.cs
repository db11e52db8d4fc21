/// <summary>
/// The makers, mini games and store booths of the booth map. Variables.boothSelect holds these
/// values, and a maker's or mini game's name is also the name of its scene.
/// </summary>
public enum GameType
{
	None = -1,
	PizzaMaker = 0,
	MozarellaSticksMaker = 1,
	GelatoMaker = 2,
	SpaghettiAndMeatBallsMaker = 3,
	SodaMachineMaker = 4,
	CannoliMaker = 5,
	PizzaCatch = 6,
	SkeeBall = 7,
	DownAClown = 8,
	DartThrow = 9,
	PopcornMaker = 50,
	FreeCoinBooth = 99,
	MakerStoreBooth = 100,
	CoinStoreBooth = 101
}
