/*
 * One spawn entry: time, type id, position and a use flag.
 */
namespace EGenerator{
	public class ObjectData{
		public int time;
		public int x;
		public int y;
		public int id;
		public bool use;
		
		public ObjectData(){
		}
	}
}
