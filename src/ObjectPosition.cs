/*
 * Mutable integer X, Y and Z for an element; Clone returns a separate instance, so CopyTo does not
 * leave two elements sharing one position.
 */
namespace A
{
	public class ObjectPosition
	{
		private int x;
		private int y;
		private int z;
		public ObjectPosition(int x, int y, int z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public int X
		{
			get
			{
				return this.x;
			}
			set
			{
				this.x = value;
			}
		}
		public int Y
		{
			get
			{
				return this.y;
			}
			set
			{
				this.y = value;
			}
		}
		public int Z
		{
			get
			{
				return this.z;
			}
			set
			{
				this.z = value;
			}
		}
		public ObjectPosition Clone()
		{
			return new ObjectPosition(this.x, this.y, this.z);
		}
	}
}
