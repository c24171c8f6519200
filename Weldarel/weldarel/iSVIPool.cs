namespace weldarel {
/// <summary>
/// A row that SVIPool can recycle; svItemIndex is the data index the row shows.
/// </summary>
public interface iSVIPool {
	int svItemIndex { get; set; }
}
}
