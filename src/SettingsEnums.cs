using UnityEngine;

// settings choices (settings.xml); the names are localisation keys

// divisor of the view distances: a larger value gives a shorter distance
public enum ViewDistance {
	/// <summary>
	/// Best = 1 leaves a distance whole, and Normal gives a third of it.
	/// </summary>
	ViewDistanceBest = 1,
	ViewDistanceHigh = 2,
	ViewDistanceNormal = 3
}

// used as Terrain.heightmapPixelError: lower is smoother
public enum TerrainSmoothness {
	TerrainSmoothnessBest = 1,
	TerrainSmoothnessHigher = 3,
	TerrainSmoothnessHigh = 5,
	TerrainSmoothnessMedium = 8,
	TerrainSmoothnessLow = 12,
	TerrainSmoothnessLowest = 20
}

// used as Terrain.heightmapMaximumLOD: 0 is full detail
public enum TerrainDetail {
	TerrainDetailBest = 0,
	TerrainDetailHigh = 1,
	TerrainDetailMedium = 2,
	TerrainDetailLow = 3
}

/// <summary>
/// XmlSerializer writes enum members by name, so renaming one stops an older settings.xml from
/// loading.
/// </summary>
public enum WaterMode {
	WaterModeRefractive = 0,
	WaterModeReflective = 1,
	WaterModeSimple = 2
}

// number of fish in the swarms (FishSwarm.maxFishCount)
public enum FishCount {
	maximum = 250
}
