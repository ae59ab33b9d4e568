/// <summary>
/// Bullet layouts, horizontal or offset horizontal; Horizontal is zero.
/// </summary>
internal enum BulletPattern
{
	Horizontal,
	OffsetHorizontal
}
