/// <summary>
/// Indexes eight intersection rays from 0 to 7, and eIRI_MAX is 8, one past the last index.
/// </summary>
public enum INTERSECTION_RAY_INDEX
{
	eIRI_1ST = 0,
	eIRI_2ND = 1,
	eIRI_3RD = 2,
	eIRI_4TH = 3,
	eIRI_5TH = 4,
	eIRI_6TH = 5,
	eIRI_7TH = 6,
	eIRI_8TH = 7,
	eIRI_MAX = 8,
}
