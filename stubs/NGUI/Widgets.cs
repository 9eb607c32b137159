// Stands in for the NGUI kit's widgets (UIWidget, UILabel, UISprite, UITexture): nothing is drawn,
// each widget only holds the state that the scripts set and the host shows.
using UnityEngine;

// What every widget has: a tint, its alpha (the tint's alpha) and a size in virtual pixels.
public class UIWidget : MonoBehaviour {
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public float alpha {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UILabel : UIWidget {
    public string text = "";
}

public class UISprite : UIWidget {
    // A sprite is a name in an atlas; here it is the name only.
    public string spriteName;
    // How much of a filled sprite shows, from 0 to 1.
    public float fillAmount = 1f;
}

public class UITexture : UIWidget {
}
