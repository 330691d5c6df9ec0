/// <summary>
/// Menu sub-scene that, on its first main call, adds one ForceListObject_overlap built from five
/// stored byte settings, then pops one scene level once the object manager's isAllEnd reports true
/// for this scene's hash code; draw renders the current home-base image scaled by two at half
/// brightness.
/// </summary>
public class ListSence : MenuScene.MenuSubScene {
    private MenuScene m_manager;
    /// <summary>
    /// These five values default to 1 unless the second constructor sets them, and are passed
    /// unchanged to the list object.
    /// </summary>
    private byte ms = 1;
    private byte chara = 1;
    private byte ship = 1;
    private byte op = 1;
    private byte item = 1;
    /// <summary>
    /// Cleared on the first main call so the list object is added once rather than every frame.
    /// </summary>
    private bool one_create = true;
    public ListSence(MenuScene manager){
        m_manager = manager;
    }
    public ListSence(MenuScene manager,byte _ms,byte _chara,byte _ship,byte _op,byte _item){
        m_manager = manager;
        ms = _ms;
        chara = _chara;
        ship = _ship;
        op = _op;
        item = _item;
    }
    public override void restart(){
        MenuScene.m_instance.on_menu = true;
    }
    public override void init(){
        restart();
    }
    public override void main(ValteRioInput input){
        if(one_create){
            one_create = false;
            MenuScene.m_instance.addGGeneObject(new ForceListObject_overlap(m_manager,ms,chara,ship,op,item,1,-1,-1,0,null,false));
        }
        // Polled on every main call, including the one that adds the object.
        if(MenuScene.m_instance.m_ggeneObjManager.isAllEnd(GetHashCode())){
            MenuScene.m_instance.popScene(1);
        }
    }
    public override void draw(){
        ValteRio2DManager.drawSprite(GameParameter.createHomeBasePath(LocalSaveData.getHomebase()),0,0,360,240,0,ValteRio.Math.Matrix44.createScale(2,2,1) * ValteRio.Math.Matrix44.createTranslate(0,0,0),0.5f,0.5f,0.5f,1,0,0,1,1,false,false);
    }
}
