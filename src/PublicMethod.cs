/*
 * Static helpers for a Unity game: string and URL formatting, component lookup, tinting and
 * enabling tk2d sprites and text meshes as buttons, coroutines that fade, flash or scale a sprite
 * frame by frame and then run a callback, prefab cloning, weighted random choice, attribute lookup
 * and byte-level text encoding detection. The class has no fields, so the methods share no state
 * beyond Unity's global time and random source. The IEnumerator methods do nothing until a
 * MonoBehaviour drives them with StartCoroutine, and each yield null advances them by one frame.
 * GetCode runs its tests in a fixed order: binary or UTF-16 first, then plain ASCII, then JIS
 * escape sequences, then a score contest between SJIS, EUC and UTF-8 byte patterns.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// Holds only static members; the public constructor creates an instance with no state.
/// </summary>
public class PublicMethod {
    public PublicMethod() {  }

    /// <summary>
    /// Uppercases only the first character (culture-sensitive ToUpper) and keeps the rest, e.g.
    /// "stage" becomes "Stage"; an empty string throws IndexOutOfRangeException at arg_str[0], and
    /// null throws.
    /// </summary>
    public static string InitialsUpper(string arg_str)
    {
        return arg_str[0].ToString().ToUpper() + arg_str.Substring(1);
    }

	/// <summary>
	/// The type parameter named Type hides System.Type inside this method; null is returned both
	/// when Find locates no active object of that name and when the object lacks the component.
	/// </summary>
	public static Type FindGetComponent<Type>(string gameObjectName) where Type : MonoBehaviour {
		GameObject obj = GameObject.Find(gameObjectName);
		if (null != obj) {
			return obj.GetComponent<Type> ();
		}
		return  null;
	}

    public static string MyEscapeURL(string url)
    {
        // EscapeURL encodes a space as '+', and the Replace turns that into "%20", e.g. "a b"
        // becomes "a%20b".
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    /// <summary>
    /// Keeps the sprite's current RGB and replaces only its alpha.
    /// </summary>
    public static void SetAlpha(tk2dSprite arg_sprite, float arg_alpha)
    {
        arg_sprite.color = new Color(arg_sprite.color.r, arg_sprite.color.g, arg_sprite.color.b, arg_alpha);
    }
    /// <summary>
    /// Assigns the whole color, so the alpha comes from arg_color itself.
    /// </summary>
    public static void SetAlpha(tk2dSprite arg_sprite, Color arg_color)
    {
        arg_sprite.color = arg_color;
    }
    /// <summary>
    /// Takes RGB from arg_color but alpha from arg_alpha, ignoring arg_color.a.
    /// </summary>
    public static void SetAlpha(tk2dSprite arg_sprite, Color arg_color, float arg_alpha)
    {
        arg_sprite.color = new Color(arg_color.r, arg_color.g, arg_color.b, arg_alpha);
    }
    /// <summary>
    /// Toggles only the renderer and collider, leaving the GameObject's active state, its scripts
    /// and its children untouched; a component the object lacks is skipped, but a null arg_obj
    /// throws.
    /// </summary>
    public static void SetActive(GameObject arg_obj, bool arg_active_flag)
    {
        if (arg_obj.renderer)
        {
            arg_obj.renderer.enabled = arg_active_flag;
        }
        if (arg_obj.collider)
        {
            arg_obj.collider.enabled = arg_active_flag;
        }
    }

    /// <summary>
    /// True only when the reference is strictly smaller, so (2, 3) gives true and (3, 3) gives
    /// false.
    /// </summary>
    public static bool Comparison(int arg_reference_value, int arg_comparison_value)
    {
        if (arg_reference_value < arg_comparison_value)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The enabled look is a white tint with the collider on, matching the gray tint and disabled
    /// collider set by ButtonDisable; a null button is ignored, and a missing collider skips only
    /// the collider step.
    /// </summary>
    public static void ButtonEnable(tk2dSprite arg_btn)
    {
        if (arg_btn != null)
        {
            arg_btn.color = Color.white;
            if (arg_btn.collider != null)
            {
                arg_btn.collider.enabled = true;
            }
        }
    }
    /// <summary>
    /// Same enabled state as the sprite overload, for a text mesh.
    /// </summary>
    public static void ButtonEnable(tk2dTextMesh arg_btn)
    {
        if (arg_btn != null)
        {
            arg_btn.color = Color.white;
            if (arg_btn.collider != null)
            {
                arg_btn.collider.enabled = true;
            }
        }
    }
    /// <summary>
    /// Gray tint and disabled collider, the counterpart of ButtonEnable for text meshes.
    /// </summary>
    public static void ButtonDisable(tk2dTextMesh arg_btn)
    {
        if (arg_btn != null)
        {
            arg_btn.color = Color.gray;
            if (arg_btn.collider != null)
            {
                arg_btn.collider.enabled = false;
            }
        }
    }
    /// <summary>
    /// Gray tint and disabled collider, the counterpart of ButtonEnable for sprites.
    /// </summary>
    public static void ButtonDisable(tk2dSprite arg_btn)
    {
        if (arg_btn != null)
        {
            arg_btn.color = Color.gray;
            if (arg_btn.collider != null)
            {
                arg_btn.collider.enabled = false;
            }
        }
    }
    /// <summary>
    /// Raises alpha by deltaTime / arg_sub_time each frame until it passes 1, then lowers it the
    /// same way until it drops below 0, so each half lasts about arg_sub_time seconds; with 0.5 at
    /// 60 fps the step is about 0.033 and the rise from 0 takes about 31 frames.
    /// </summary>
    public static IEnumerator SubAlpha(tk2dSprite arg_sprite, float arg_sub_time, Action arg_action = null)
    {
        if (arg_sprite != null)
        {
            float aTime = 0f;
            // RGB is captured once, so colour changes made elsewhere during the fade are
            // overwritten every frame.
            Color temp_color = arg_sprite.color;
            // Alpha is not clamped and the test is inclusive, so this loop ends with alpha just
            // above 1 and the fade out ends just below 0.
            while (arg_sprite.color.a <= 1f)
            {
                aTime = Time.deltaTime / arg_sub_time;
                arg_sprite.color = new Color(temp_color.r, temp_color.g, temp_color.b, arg_sprite.color.a + aTime);
                yield return null;
            }
            aTime = 0f;
            while (arg_sprite.color.a >= 0f)
            {
                aTime = Time.deltaTime / arg_sub_time;
                arg_sprite.color = new Color(temp_color.r, temp_color.g, temp_color.b, arg_sprite.color.a - aTime);
                yield return null;
            }
        }
        // The callback runs after both fades, or at once when the sprite is null.
        if (arg_action != null)
        {
            arg_action();
        }
        yield return null;
    }
    /// <summary>
    /// Only the fade-out half of SubAlpha: from alpha 1 with arg_sub_time 2 it takes about 2
    /// seconds to drop below 0, and the callback runs afterwards or at once for a null sprite.
    /// </summary>
    public static IEnumerator AlphaAdjustment(tk2dSprite arg_sprite, float arg_sub_time, Action arg_action = null)
    {
        if (arg_sprite != null)
        {
            float aTime = 0f;
            Color temp_color = arg_sprite.color;
            while (arg_sprite.color.a >= 0f)
            {
                aTime = Time.deltaTime / arg_sub_time;
                arg_sprite.color = new Color(temp_color.r, temp_color.g, temp_color.b, arg_sprite.color.a - aTime);
                yield return null;
            }
        }
        if (arg_action != null)
        {
            arg_action();
        }
        yield return null;
    }
    /// <summary>
    /// Blinks alpha between below 0 and above 1 at a fixed rate of 30 per second (about 0.5 per
    /// frame at 60 fps), repeating full cycles until arg_sub_time seconds have passed since the
    /// start; arg_sub_time sets only the duration, not the blink speed.
    /// </summary>
    public static IEnumerator AlphaFlashing(tk2dSprite arg_sprite, float arg_sub_time, Action arg_action = null)
    {
        if (arg_sprite != null)
        {
            float prev_time = Time.timeSinceLevelLoad;
            float aTime = 0f;
            Color temp_color = arg_sprite.color;
            // Elapsed time is checked only between full cycles, so the blinking can run up to one
            // cycle past arg_sub_time.
            while ((Time.timeSinceLevelLoad - prev_time) <= arg_sub_time)
            {
                while (arg_sprite.color.a >= 0f)
                {
                    aTime = Time.deltaTime * 30f;
                    arg_sprite.color = new Color(temp_color.r, temp_color.g, temp_color.b, arg_sprite.color.a - aTime);
                    yield return null;
                }
                while (arg_sprite.color.a <= 1f)
                {
                    aTime = Time.deltaTime * 30f;
                    arg_sprite.color = new Color(temp_color.r, temp_color.g, temp_color.b, arg_sprite.color.a + aTime);
                    yield return null;
                }
            }
            // The unclamped steps leave alpha overshooting, so it is set to exactly 1 at the end.
            arg_sprite.color = new Color(temp_color.r, temp_color.g, temp_color.b, 1f);
        }

        if (arg_action != null)
        {
            arg_action();
        }
        yield return null;
    }
    /// <summary>
    /// Raises alpha above 1 over about half of arg_view_time, runs arg_fadeout_action and waits a
    /// frame, then lowers alpha below 0 over the other half and runs arg_fadein_action; with
    /// arg_view_time 1 each half takes 0.5 s. For a null sprite neither callback runs.
    /// </summary>
    public static IEnumerator FadeOutIn(tk2dSprite arg_sprite, float arg_view_time, Action arg_fadeout_action, Action arg_fadein_action)
    {
        if (arg_sprite != null)
        {
            float aTime = 0f;
            Color temp_color = arg_sprite.color;
            while (arg_sprite.color.a <= 1f)
            {
                aTime = Time.deltaTime / (arg_view_time * 0.5f);
                arg_sprite.color = new Color(temp_color.r, temp_color.g, temp_color.b, arg_sprite.color.a + aTime);
                yield return null;
            }
            if (arg_fadeout_action != null)
            {
                arg_fadeout_action();
                yield return null;
            }
            while (arg_sprite.color.a >= 0f)
            {
                aTime = Time.deltaTime / (arg_view_time * 0.5f);
                arg_sprite.color = new Color(temp_color.r, temp_color.g, temp_color.b, arg_sprite.color.a - aTime);
                yield return null;
            }
            if (arg_fadein_action != null)
            {
                arg_fadein_action();
                yield return null;
            }
        }
        yield return null;
    }
    /// <summary>
    /// Shrinks x and y by deltaTime / (arg_view_time / 2) per frame until x drops below 0.9, runs
    /// the first callback, then grows back to exactly 1; with arg_view_time 0.2 at 60 fps the step
    /// is about 0.167, so 1 shrinks to 0.833 in one frame and the next grow step reaches 1. The
    /// target is always 1 whatever the starting scale, and a start below 0.9 skips the shrink.
    /// </summary>
    public static IEnumerator ScaleBtnSmall(tk2dSprite arg_sprite, float arg_view_time, Action arg_fadeout_action, Action arg_fadein_action)
    {
        if (arg_sprite != null)
        {
            float aTime = 0f;
            Vector3 temp_scale = arg_sprite.scale;
            while (arg_sprite.scale.x >= 0.9f)
            {
                aTime = Time.deltaTime / (arg_view_time * 0.5f);
                arg_sprite.scale = new Vector3(arg_sprite.scale.x - aTime, arg_sprite.scale.y - aTime, temp_scale.z);
                yield return null;
            }
            if (arg_fadeout_action != null)
            {
                arg_fadeout_action();
                yield return null;
            }
            while (arg_sprite.scale.x < 1f)
            {
                aTime = Time.deltaTime / (arg_view_time * 0.5f);
                arg_sprite.scale = new Vector3(arg_sprite.scale.x + aTime, arg_sprite.scale.y + aTime, temp_scale.z);
				// Snapping to 1 stops the grow step from overshooting and ends the loop with an
				// exact scale.
				if(arg_sprite.scale.x >= 1f){
				arg_sprite.scale = new Vector3(1f, 1f, temp_scale.z);
				}
                yield return null;
            }
            if (arg_fadein_action != null)
            {
                arg_fadein_action();
                yield return null;
            }
        }
    }

    /// <summary>
    /// Runs the actions in array order, one per frame; a null array or a null entry throws.
    /// </summary>
    public static IEnumerator PseudoTask(Action[] arg_action)
    {
        foreach (Action func in arg_action)
        {
            func();
            yield return null;
        }

    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so Time.timeScale changes the real delay before the
    /// callback.
    /// </summary>
    public static IEnumerator WaitMethod(float arg_wait_time, Action arg_action = null)
    {
        yield return new WaitForSeconds(arg_wait_time);
        if (arg_action != null)
        {
            arg_action();
        }
    }

    /// <summary>
    /// Same as multiplying by Mathf.Deg2Rad, e.g. 90 gives PI / 2.
    /// </summary>
    public static float DegToRad(float arg_degree)
    {
        return ((arg_degree / 180f) * Mathf.PI);
    }
    /// <summary>
    /// The inverse of DegToRad, e.g. PI gives 180.
    /// </summary>
    public static float RadToDeg(float arg_radian)
    {
        return ((arg_radian * 180f) / Mathf.PI);
    }

    public static GameObject PrefabMake(GameObject arg_prefab)
    {
        // Instantiate names the copy after the prefab with "(Clone)" appended; removing its first
        // occurrence gives the clone the prefab's name, e.g. "Enemy(Clone)" becomes "Enemy".
        GameObject clone = (GameObject)MonoBehaviour.Instantiate(arg_prefab);

        string cloneSuffix = "(Clone)";//added to the name by Instantiate
        int index = clone.name.IndexOf(cloneSuffix);
        if (index >= 0)
            clone.name = clone.name.Remove(index, cloneSuffix.Length);

        return clone;
    }
    public static GameObject PrefabMake(GameObject arg_prefab, Vector3 arg_position)
    {
        // Same renaming as the overload above, with the clone placed at arg_position and no
        // rotation.
        GameObject clone = (GameObject)MonoBehaviour.Instantiate(arg_prefab, arg_position, Quaternion.identity);

        string cloneSuffix = "(Clone)";//added to the name by Instantiate
        int index = clone.name.IndexOf(cloneSuffix);
        if (index >= 0)
            clone.name = clone.name.Remove(index, cloneSuffix.Length);

        return clone;
    }

    /// <summary>
    /// Picks index i with probability probs[i] / total; with {1, 3} the total is 4, and a point of
    /// 2.5 is not below 1, so it drops to 1.5, which is below 3 and gives index 1.
    /// </summary>
    public static int Choose(float[] probs)
    {
        float total = 0;
        foreach (float elem in probs)
        {
            total += elem;
        }
        // Random.value can be exactly 1, which puts the point at total; the loop then finds no
        // index and the fallback returns the last one.
        float randomPoint = UnityEngine.Random.value * total;

        for (int i = 0; i < probs.Length; i++)
        {
            if (randomPoint < probs[i])
                return i;
            else
                randomPoint -= probs[i];
        }
        // Also the result for an empty array, where it is -1.
        return probs.Length - 1;
    }

	public static MyRangeAttribute GetMyRange(Type arg_type, string arg_variable_name){
		// GetProperty finds only public properties; a property without MyRangeAttribute yields
		// null through the as-cast, while an unknown property name passes null to
		// GetCustomAttribute, which throws ArgumentNullException.
		return Attribute.GetCustomAttribute(arg_type.GetProperty(arg_variable_name), typeof(MyRangeAttribute)) as MyRangeAttribute;
	}

    public static string ConvertEncoding(string arg_str, Encoding arg_enco)
    {
        // Encoding.ASCII replaces every non-ASCII character with '?', so the result holds only
        // ASCII text re-decoded through arg_enco.
        byte[] bytes = Encoding.ASCII.GetBytes(arg_str);
        byte[] bytes2 = System.Text.Encoding.Convert(System.Text.Encoding.ASCII, arg_enco, bytes);
        string str = arg_enco.GetString(bytes2);
        return str;
    }
    //文字コード判定.
    public static Encoding GetCode(byte[] bytes)
    {
        // These are the bytes of JIS escape sequences: ESC followed by '$', '(' or '&' and then
        // '@', 'B', 'D', 'J' or 'I'.
        const byte bEscape = 0x1B;
        const byte bAt = 0x40;
        const byte bDollar = 0x24;
        const byte bAnd = 0x26;
        const byte bOpen = 0x28;    //'('
        const byte bB = 0x42;
        const byte bD = 0x44;
        const byte bJ = 0x4A;
        const byte bI = 0x49;

        int len = bytes.Length;
        byte b1, b2, b3, b4;

        //Encode::is_utf8 は無視

        bool isBinary = false;

        // Any byte up to 0x06, 0x7F or 0xFF marks the data as binary, but a 0x00 followed by a
        // byte up to 0x7F returns Encoding.Unicode at once, e.g. 41 00 42 00 matches at index 1.
        for( int i=0; i < len; i++ ) 
        {
            b1 = bytes[i];
            if (b1 <= 0x06 || b1 == 0x7F || b1 == 0xFF)
            {
                //'binary'
                isBinary = true;
                if (b1 == 0x00 && i < len - 1 && bytes[i + 1] <= 0x7F)
                {
                    //smells like raw unicode
                    return Encoding.Unicode;
                }
            }
        }
        // Binary data that never matched the UTF-16 pattern has no detected encoding.
        if (isBinary) return null;


        //not Japanese
        bool notJapanese = true;
        // With no ESC and no byte at or above 0x80 the text is plain ASCII; an empty array also
        // ends here as ASCII.
        for( int i=0; i < len; i++ ) 
        {
            b1 = bytes[i];
            if (b1 == bEscape || 0x80 <= b1) 
            {
                notJapanese = false;
                break;
            }
        }
        if (notJapanese)
        {
            return Encoding.ASCII;
        }

        // Any of the listed escape sequences returns the JIS code page; the loop stops three bytes
        // before the end, so a sequence must fit inside the array.
        for( int i=0; i < len - 2; i++ ) 
        {
            b1 = bytes[i];
            b2 = bytes[i + 1];
            b3 = bytes[i + 2];

            if( b1 == bEscape )
            {
                if (b2 == bDollar && b3 == bAt)
                {
                    //JIS_0208 1978
                    //JIS
                    return Encoding.GetEncoding(50220);
                }
                else if (b2 == bDollar && b3 == bB )
                {
                    //JIS_0208 1983
                    //JIS
                    return Encoding.GetEncoding(50220);
                }
                else if( b2 == bOpen ) 
                {
                    if (b3 == bB || b3 == bJ)
                    {
                        //JIS_ASC
                        //JIS
                        return Encoding.GetEncoding(50220);
                    }
                }
                if (b2 == bOpen && b3 == bI)
                {
                    //JIS_KANA
                    //JIS
                    return Encoding.GetEncoding(50220);
                }
                // Four-byte and six-byte sequences are checked only when enough bytes remain, to
                // keep the index in range.
                if ( i < len - 3 ) 
                {
                    b4 = bytes[i + 3];
                    if (b2 == bDollar && b3 == bOpen && b4 == bD)
                    {
                        //JIS_0212
                        //JIS
                        return Encoding.GetEncoding(50220);
                    }
                    if ( i < len - 5 && 
                        b2 == bAnd && b3 == bAt && b4 == bEscape && 
                        bytes[i + 4] == bDollar && bytes[i + 5] == bB )
                    {
                        //JIS_0208 1990
                        //JIS
                        return Encoding.GetEncoding(50220);
                    }
                }
            }
        }

        //should be euc|sjis|utf8
        int sjis = 0;
        // Each of the three passes scores bytes that fit one encoding's lead and trail ranges and
        // skips over a match so it counts once; the passes are independent, so the same bytes can
        // score for several encodings.
        int euc = 0;
        int utf8 = 0;
        for( int i=0; i < len - 1; i++ ) 
        {
            b1 = bytes[i];
            b2 = bytes[i + 1];
            // SJIS pair: lead 0x81 to 0x9F or 0xE0 to 0xFC, trail 0x40 to 0x7E or 0x80 to 0xFC.
            if ( ((0x81 <= b1 && b1 <= 0x9F) || (0xE0 <= b1 && b1 <= 0xFC)) &&
            ((0x40 <= b2 && b2 <= 0x7E) || (0x80 <= b2 && b2 <= 0xFC)) ) 
            {
                //SJIS_C
                sjis += 2;
                i++;
            }
        }
        for( int i=0; i < len - 1; i++ ) 
        {
            b1 = bytes[i];
            b2 = bytes[i + 1];
            // EUC pair: two bytes from 0xA1 to 0xFE, or 0x8E then 0xA1 to 0xDF; the three-byte
            // form below begins with 0x8F.
            if ( ((0xA1 <= b1 && b1 <= 0xFE) && (0xA1 <= b2 && b2 <= 0xFE)) ||
            (b1 == 0x8E && (0xA1 <= b2 && b2 <= 0xDF)) ) 
            {
                //EUC_C
                //EUC_KANA
                euc += 2;
                i++;
            } 
            else if (i < len - 2) 
            {
                b3 = bytes[i + 2];
                if ( b1 == 0x8F && (0xA1 <= b2 && b2 <= 0xFE) &&
                (0xA1 <= b3 && b3 <= 0xFE) ) 
                {
                    //EUC_0212
                    euc += 3;
                    i += 2;
                }
            }
        }
        for( int i=0; i < len - 1; i++ ) 
        {
            b1 = bytes[i];
            b2 = bytes[i + 1];
            // UTF-8 two-byte (lead 0xC0 to 0xDF) and three-byte (lead 0xE0 to 0xEF) forms with
            // continuation bytes 0x80 to 0xBF are scored; four-byte forms are not.
            if ( (0xC0 <= b1 && b1 <= 0xDF) && (0x80 <= b2 && b2 <= 0xBF) ) 
            {
                //UTF8
                utf8 += 2;
                i++;
            }
            else if (i < len - 2) 
            {
                b3 = bytes[i + 2];
                if (( 0xE0 <= b1 && b1 <= 0xEF) && (0x80 <= b2 && b2 <= 0xBF) &&
                (0x80 <= b3 && b3 <= 0xBF) ) 
                {
                    //UTF8
                    utf8 += 3;
                    i += 2;
                }
            }
        }

        // The winner must beat both other scores, so any tie for the top returns null; bytes E3 81
        // 82 score SJIS 2, EUC 0 and UTF-8 3, so UTF-8 wins.
        if (euc > sjis && euc > utf8)
        {
            return Encoding.GetEncoding(51932);
        }
        else if (sjis > euc && sjis > utf8)
        {
            return Encoding.GetEncoding(932);
        }
        else if (utf8 > euc && utf8 > sjis)
        {
            return Encoding.UTF8;
        }

        return null;
    }
}
