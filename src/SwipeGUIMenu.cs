/*
 * Lays out GUITexture menu items in a row, with the focused item centred and raised by
 * FocusedFrontValue. A one-finger drag slides every item by ten times the touch's x delta each
 * frame, and whichever item overlaps centerRect becomes focused. On release the row is laid out
 * again around the focused item. A release that leaves focus where it was when the touch began
 * counts as a click: FixedUpdate grows that item for a tenth of a second, then loads the matching
 * scene from Menus.
 */
using UnityEngine;
public class TouchInfo
{
   public Vector2    touchPosition    = Vector2.zero;
   public bool        swipeComplete     = false;
   public float   timeSwipeStarted = 0.0f;
} 

public class SwipeGUIMenu: MonoBehaviour
{
	public GUIText debugtext;
	public GUITexture[] menuitems;
	public float FocusedFrontValue=-30;
	public string[] Menus;
	private Rect centerRect;
	public float baseLineY=-100;
	public float spaceMenuItems=30;
	public float menuItem_Width = 220;
	public float menuItem_Height =180;
	public int CurrentFocusedMenuItem ;
	private int oldFirstFocusedItemIndex;

	private bool isEnabled;
	
	private bool isClicked;
	
	private float timer;
	
	private bool TouchedBegan;
	
	void Start()
	{
		// -1 asks for the middle item: with 5 items, 5/2 gives index 2.
		if(CurrentFocusedMenuItem==-1)
	CurrentFocusedMenuItem = menuitems.Length/2;
		oldFirstFocusedItemIndex = CurrentFocusedMenuItem;
		// create a rect for the center area , so that argument can be measure if overlap 
		centerRect =  new Rect(-(menuItem_Width/2),-menuItem_Height/2,menuItem_Width/2,menuItem_Height/2); 
		PlaceMenuItems();
	}
	void Update()
	{

		if (isClicked)// no more passing by swiping involved
			return;

		if (Input.touches.Length != 1)
				return;
		// get the only touch
		Touch firstTouch = Input.touches[0];

		if (firstTouch.phase == TouchPhase.Began)
		{
			oldFirstFocusedItemIndex = CurrentFocusedMenuItem;
				TouchedBegan = true;
		}
		if (firstTouch.phase == TouchPhase.Ended)
		{
			for(int i=0; i<menuitems.Length;i++)
			{
				GUITexture menuitem = menuitems[i];
				// A tapped item takes focus, so tapping a side item re-centres it; the tap counts
				// as a click only if that item was already focused.
				if(menuitem.HitTest(firstTouch.position))
				{
				CurrentFocusedMenuItem=i;
					break;
				}
			}

			// means click
			if(oldFirstFocusedItemIndex == CurrentFocusedMenuItem)
			{
				// Index 1 needs a second AudioSource on the object; the first one plays the swipe
				// sound.
				AudioSource clickSound = GetComponents<AudioSource>()[1];
				clickSound.Play();
				isClicked = true;
			}
			PlaceMenuItems();
			return;
		}
		
		else if (firstTouch.phase == TouchPhase.Canceled)
		{

			PlaceMenuItems();
			return;
		}
		else if(firstTouch.phase ==TouchPhase.Stationary)
			return;
		else if(firstTouch.phase == TouchPhase.Moved && TouchedBegan )
		{	
			AudioSource swipeSound = GetComponent<AudioSource>();
				swipeSound.Play();
				TouchedBegan = false;
			
		}
		
		// For example, a 3 pixel drag moves every item 30 pixels.
		float speed = firstTouch.deltaPosition.x*10 ;	
		debugtext.text = "Speed: X: "+speed+" Time:"+firstTouch.deltaPosition.x ;
		
		float FocusedFront=0;
		// now seek for the especific object that encountered the midle front bouys
		// the identify may come first yet the displacement of pos good thing we take the string in serial queus of menuitemss
		for(int i=0; i<menuitems.Length;i++)
		{
		GUITexture menuitem = menuitems[i];
			
			// When several items overlap, the last one in array order ends up focused.
			if(RectsOverlap(centerRect,menuitem.pixelInset))
			{
					if(CurrentFocusedMenuItem!=i)
					{
						
					CurrentFocusedMenuItem=i;
						
						
						
					}
				FocusedFront = FocusedFrontValue;
			}
		 
		 // Only an overlapping item is raised; resetting FocusedFront afterwards keeps the rest on
		 // baseLineY.
		 menuitem.pixelInset= new Rect(menuitem.pixelInset.x+speed,baseLineY+FocusedFront, menuItem_Width , menuItem_Height); 
			FocusedFront = 0;
		}
	}
	
	private bool RectsOverlap(Rect r1,Rect r2)
	{
		// Edges count, so ranges that only share a boundary still overlap.
		bool xOverlap = (r1.xMin >= r2.xMin && r1.xMin <= r2.xMax) || (r2.xMin >= r1.xMin && r2.xMin <= r1.xMax);
		bool yOverlap = (r1.yMin >= r2.yMin && r1.yMin <= r2.yMax) || (r2.yMin >= r1.yMin && r2.yMin <= r1.yMax);
        return xOverlap && yOverlap;
	}
	
	void PlaceMenuItems()
	{
		float x=0;
		GUITexture menuitem = menuitems[CurrentFocusedMenuItem];
				x = -(menuItem_Width/2); 
		
		// placing the focused middle center -midle front piece
		menuitem.pixelInset= new Rect(x,baseLineY+FocusedFrontValue, menuItem_Width , menuItem_Height);
		// pushing all against the right 
		for( int i= CurrentFocusedMenuItem+1; i< menuitems.Length; i++)
		{
			
			x=x+(menuItem_Width+spaceMenuItems);
		 menuitem = menuitems[i];
			
		 // derreceing all the right one side * width 
		  
		  menuitem.pixelInset= new Rect(x,baseLineY, menuItem_Width , menuItem_Height);
		}
		
		x=-(menuItem_Width/2);
		for( int i= CurrentFocusedMenuItem-1; i>=0; i--)
		{
			 menuitem = menuitems[i];
			x=x-menuItem_Width-spaceMenuItems; 
			menuitem.pixelInset= new Rect(x,baseLineY, menuItem_Width , menuItem_Height);		
		}
	}
	
	void FixedUpdate()
	{
			if(isClicked)
			{

				GUITexture menuitem  = menuitems[CurrentFocusedMenuItem];
			// Taking 2 from x and y while adding 2 to width and height keeps the right and top
			// edges fixed, so the item grows toward the lower left on each physics step.
			menuitem.pixelInset= new Rect(menuitem.pixelInset.x-2,menuitem.pixelInset.y-2, menuitem.pixelInset.width+2 , menuitem.pixelInset.height+2);
			timer+= Time.deltaTime;
			if(timer>.1f)
				{
				PlaceMenuItems();	
				timer = 0;	
				isClicked = false;
				
				// load and enable disable the current 
				Application.LoadLevel(Menus[CurrentFocusedMenuItem]);
				// While disabled, Update takes no more touches before the new scene replaces this
				// one.
				enabled=false;
				}
			}
	}
	}
