/*
 * Fades or erases pixels of a Texture2D along a brush stroke. Each method clamps a box around the
 * stroke to the texture and reads that block with GetPixels. It then changes the pixels by a
 * weight from Mathfx.GaussFalloff and writes the block back with SetPixels. The texture is edited
 * in place and also returned, and it still needs Texture2D.Apply for the change to show on screen.
 */
using UnityEngine;


public class Cleaner {
	
	private static Texture2D tex1;



	public static Texture2D TowelClean (Texture2D texture, Vector2 from, Vector2 to, float rad, float hardness)
    {
		
		float size=rad;
		// The box covers both stroke end points, widened by the radius and clamped to the texture.
		// Example: from (10,10), to (20,30) and rad 5 give x 5..25 and y 5..35, a 20 by 30 block.
		float sY=Mathf.Clamp(Mathf.Min(from.y,to.y)-size,0,texture.height);
		float sX=Mathf.Clamp(Mathf.Min(from.x,to.x)-size,0,texture.width);
		float eY=Mathf.Clamp(Mathf.Max(from.y,to.y)+size,0,texture.height);
		float eX=Mathf.Clamp(Mathf.Max(from.x,to.x)+size,0,texture.width);

		float w=eX-sX;
		float h=eY-sY;
		
		// Squared cut-off distance, one pixel beyond the radius. It is compared with squared
		// distances so no square root is needed for skipped pixels.
		float mag=(rad+1)*(rad+1);
		
		Color[] cols=texture.GetPixels((int)sX, (int)sY, (int)w, (int)h);
		
		Vector2 pxstart=new Vector2(sX,sY);
	
		for(int j=0;j<(int)h;j++){
			for(int i=0;i<(int)w;i++){
				
				Vector2 curr_pos=new Vector2(i,j)+pxstart;
				// The half-pixel shift measures distance from the pixel centre to the point that
				// Mathfx.NearestPointStrict returns for the stroke.
				Vector2 curr_p=curr_pos+new Vector2(0.5f,0.5f);
				float mag_strict=(curr_p-Mathfx.NearestPointStrict(from , to , curr_p)).sqrMagnitude;
				
				if(mag_strict>mag) continue;	//does not fall in side of rect , hence skipp
				
				
				
				mag_strict=Mathfx.GaussFalloff(Mathf.Sqrt(mag_strict),rad)*hardness;
				
				
			
				// GetPixels returns rows one after another, so a pixel sits at j*w+i.
				// Color.black*0 is fully transparent black, and Color.Lerp clamps the weight to
				// 0..1, so a weight of 1 clears the pixel completely.
				cols[j*(int)w+i]=mag_strict>0?Color.Lerp(cols[j*(int)w+i],Color.black*0,mag_strict):cols[j*(int)w+i];
				
			}	
		}
	
		
			
		texture.SetPixels((int)pxstart.x, (int)pxstart.y, (int)w,(int) h, cols);
		
		return texture;
	
	}
		
	
	
	public static Texture2D ScraperClean (Texture2D texture,Texture2D ref_texture,Vector2 from, Vector2 to, Vector2 size, float hardness)
    {
		
		//for x index
		float sY=Mathf.Clamp(Mathf.Min(from.y,to.y)-size.y,0,texture.height);
		float sX=Mathf.Clamp(Mathf.Min(from.x,to.x)-size.x,0,texture.width);
		float eY=Mathf.Clamp(Mathf.Max(from.y,to.y)+size.y,0,texture.height);
		float eX=Mathf.Clamp(Mathf.Max(from.x,to.x)+size.x,0,texture.width);
		
		float w=eX-sX;
		float h=eY-sY;
		// Cut-off for the squared distance, built from both brush half-sizes plus one.
		float max_rect_mag=(size.x+1)*(size.y+1);

		//color based on textures to be altered
		Color[] cols=texture.GetPixels((int)sX, (int)sY, (int)w, (int)h);
		//color (constant , depth map)
		Color[] ref_cols=ref_texture.GetPixels((int)sX, (int)sY, (int)w, (int)h);
		
		Vector2 pxstart=new Vector2(sX,sY);
	
		for(int j=0;j<(int)h;j++){
			for(int i=0;i<(int)w;i++){
				
				Vector2 curr_pos=new Vector2(i,j)+pxstart;
				Vector2 curr_p=curr_pos+new Vector2(0.5f,0.5f);
				float mag_strict=(curr_p-Mathfx.NearestPointStrict(from , to , curr_p)).sqrMagnitude;
				
				if(mag_strict>max_rect_mag) continue;	//does not fall in side of rect , hence skipp
				
			
				
				// Only the half-height size.y sets the width of the falloff here.
				mag_strict=Mathfx.GaussFalloff(Mathf.Sqrt(mag_strict),size.y)*hardness;
				
				// Scraped pixels keep their colour but take 45% of the reference texture's alpha.
				// Because the result does not depend on the current alpha, repeated strokes give
				// the same value instead of fading further. Other pixels are copied unchanged.
				cols[j*(int)w+i]=mag_strict>0  ? 
					new Color(cols[j*(int)w+i].r,cols[j*(int)w+i].g,cols[j*(int)w+i].b,0.45f*ref_cols[j*(int)w+i].a) : 
					new Color(cols[j*(int)w+i].r,cols[j*(int)w+i].g,cols[j*(int)w+i].b,cols[j*(int)w+i].a);
			}	
		}
	
		
			
		texture.SetPixels((int)pxstart.x, (int)pxstart.y, (int)w,(int) h, cols);
		
		return texture;
	
	}	
	
	//for clearing the texture
	public static Texture2D ShovelClean (Texture2D texture,Texture2D ref_texture,Vector2 position , Vector2 size,float hardness){
		
		// Builds a box of twice the size around a single point. There is no distance cut-off, so
		// every pixel in the box fades toward transparent by its falloff weight.
		float sY=Mathf.Clamp(position.y-size.y,0,texture.height);
		float sX=Mathf.Clamp(position.x-size.x,0,texture.width);
		float eY=Mathf.Clamp(position.y+size.y,0,texture.height);
		float eX=Mathf.Clamp(position.x+size.x,0,texture.width);
		
		float w=eX-sX;
		float h=eY-sY;
		Color[] cols=texture.GetPixels((int)sX, (int)sY, (int)w, (int)h);

		//color (constant , depth map)
		Color[] ref_cols=ref_texture.GetPixels((int)sX, (int)sY, (int)w, (int)h);
		
		Vector2 pxstart=new Vector2(sX,sY);
	
		for(int j=0;j<(int)h;j++){
			for(int i=0;i<(int)w;i++){
				
				Vector2 curr_pos=new Vector2(i,j)+pxstart;
				Vector2 curr_p=curr_pos+new Vector2(0.5f,0.5f);
				float mag_strict=(curr_p-position).sqrMagnitude; // pixels at this position
				
			
				mag_strict=Mathfx.GaussFalloff(Mathf.Sqrt(mag_strict),size.y)*hardness;	//to smoothly clean them

				//pixels son this position set to zero 
				cols[j*(int)w+i]=Color.Lerp(cols[j*(int)w+i],Color.black*0,mag_strict);
				
			}	
		}
		
			
		texture.SetPixels((int)pxstart.x, (int)pxstart.y, (int)w,(int) h, cols);
		
		return texture;
	}	
}
