/// <summary>
/// Every kind of ammo; blueApple is the rare mystery apple (1 in 5000 shots).
/// </summary>
public enum ProjectileName {
	Apple,
	Cinderblock,
	Donut,
	Enterprise,
	Fish,
	GolfTrophy,
	Grenade,
	HotChickPhoto,
	Icecube,
	Iron,
	Lobster,
	Cupcake,
	Mug,
	NinjaStar,
	Pie,
	Pineapple,
	Porcupine,
	RubiksCube,
	Stapler,
	knifeblock,
	Cactus,
	blueApple
}
