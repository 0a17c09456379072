/*
 * Swaps the main texture of material assets in response to an injected EffectEvent. Execute picks
 * one handler by the event type. Each handler loads its target material or materials from
 * Resources and passes the event's TextureUrl to LoadTexture, whose callback assigns the texture
 * once ResouceUtil supplies it. Because the loaded assets are shared, every renderer using them
 * shows the new texture.
 */
using Assets.Scripts.App.Core;
using SunHouse.Bean;
using UnityEngine;

public class ChangeXingcaiMatCommand : BaseCommand
{
    [Inject]
    public EffectEvent EffectEvent;
    static System.Action<Texture2D> bck;

    public ChangeXingcaiMatCommand()
    {
    }

    public override void Execute()
    {
        base.Execute();
        // The event's type is cast to EffectEvent.Type; any value without a case falls to default
        // and changes nothing.
        switch ((EffectEvent.Type)EffectEvent.type)
        {
            case EffectEvent.Type.ChangeXingcaiMat:
                ChangeXingcaiMat();
                break;
            case EffectEvent.Type.ChangeBoliMat:
                ChangeBoliMat();
                break;
            case EffectEvent.Type.ChangeLqwMat:
                ChangeLqwMat();
                break;
            case EffectEvent.Type.ChangeZqMat:
                ChangeZqMat();
                break;
            case EffectEvent.Type.ChangeDlsMat:
                ChangeDlsMat();
                break;
            case EffectEvent.Type.ChangeQqMat:
                ChangeQqMat();
                break;
            case EffectEvent.Type.ChangeFloorMat:
                ChangeFloorMat();
                break;
            default:
                break;
        }
    }

    private void ChangeFloorMat()
    {
        // Two different floor materials are loaded before the request and captured by the
        // callback, so the same texture lands on both.
        Material floorMat = Resources.Load<Material>("Material/Floor");
        Material floorMat1 = Resources.Load<Material>("Materials/SunHouse/Mat_Floor");
        LoadTexture(EffectEvent.TextureUrl, (texture) =>
        {
            floorMat.mainTexture = texture;
            floorMat1.mainTexture = texture;
        });
    }

    private void ChangeBoliMat()
    {
        Material targetGlass = Resources.Load<Material>("Materials/SunHouse/Mat_Glass");
        LoadTexture(EffectEvent.TextureUrl, (texture) =>
        {
            targetGlass.SetTexture("_MainTex", texture);
        });
    }

    private void ChangeLqwMat()
    {
        Material lqwMat = Resources.Load<Material>("Materials/SunHouse/Mat_LQW");

        LoadTexture(EffectEvent.TextureUrl, (texture) =>
        {
            Debug.Log(string.Format("lqw texture has readly {0}", texture.name));
            lqwMat.mainTexture = texture;
        });
    }

    private void ChangeZqMat()
    {
        var wallMat = Resources.Load<Material>("Materials/SunHouse/Mat_Wall");

        LoadTexture(EffectEvent.TextureUrl, (texture) =>
        {
            wallMat.mainTexture = texture;
        });
    }

    private void ChangeDlsMat()
    {
        var wallMat = Resources.Load<Material>("Materials/SunHouse/Mat_WallDLS");

        LoadTexture(EffectEvent.TextureUrl, (texture) =>
        {
            wallMat.mainTexture = texture;
        });
    }

    private void ChangeQqMat()
    {
        Material wallMat = Resources.Load<Material>("Materials/SunHouse/Mat_WallQQ");

        LoadTexture(EffectEvent.TextureUrl, (texture) =>
        {
            wallMat.mainTexture = texture;
        });
    }

    private void ChangeXingcaiMat()
    {
        // Here the material is looked up inside the callback, when the texture arrives, rather
        // than before the load as in the other handlers.
        LoadTexture(EffectEvent.TextureUrl, (Texture) =>
        {
            Resources.Load<Material>("Material/Liang").mainTexture = Texture;
            Resources.Load<Material>("Material/Liang").mainTexture = Texture;
            Resources.Load<Material>("Material/Liang").mainTexture = Texture;
            Resources.Load<Material>("Material/Liang").mainTexture = Texture;
            Resources.Load<Material>("Material/Liang").mainTexture = Texture;
        });
    }
    /// <summary>
    /// Shared by every handler: asks ResouceUtil for the texture at url, with PathManager.MatPath()
    /// as its path argument, and sets Mirror wrap mode before passing it on, so each changed
    /// material tiles the texture mirrored rather than repeated.
    /// </summary>
    private void LoadTexture(string url, System.Action<Texture2D> action)
    {
        ResouceUtil.Instance().LoadTextureByUrl(url, PathManager.MatPath(), texture =>
         {
             texture.wrapMode = TextureWrapMode.Mirror;
             action(texture);
         });
    }
}
